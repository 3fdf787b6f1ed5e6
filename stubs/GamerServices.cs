// Stand-in for Microsoft.Xna.Framework.GamerServices, the sign-in, marketplace and billing service
// that MonoGame 3.8 does not have. It is not rebuilt: nobody is ever signed in, the marketplace
// sells nothing, and the game stays a trial. Only a test may set IsTrialMode to false.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public enum MessageBoxIcon
    {
        Alert,
    }

    public static class Guide
    {
        /// <summary>
        /// Kept so the game can set it; it does not end the trial.
        /// </summary>
        public static bool SimulateTrialMode { get; set; }

        /// <summary>
        /// Unpaid. The setter is internal, for the tests alone.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The marketplace buys nothing, so the game stays in trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            Console.WriteLine(title + ": " + text);
            return CompletedAsyncResult.Complete(null, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return null;
        }
    }

    public class Gamer
    {
        /// <summary>
        /// Nobody is signed in, so every index gives null.
        /// </summary>
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index]
        {
            get { return null; }
        }
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive
        {
            get { return false; }
        }

        public GamerPrivileges Privileges
        {
            get { return new GamerPrivileges(); }
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }
}
