/*
 * Shows the purchase screen while the game runs in trial mode. Update closes it once Guide reports
 * the game is no longer a trial. HandleInput sends an A press to the marketplace when
 * CanPlayerBuyGame allows it, or to an error screen otherwise, and a B press unwinds the screen
 * stack back to the main menu. Draw fills the screen with one 1280x720 image.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class BuyScreen : MenuScreen
{
    public BuyScreen() : base("")
    {
    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
    {
        base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);

        // Checked on every update, so the screen goes away as soon as a purchase completes.
        if (!Guide.IsTrialMode)
        {
            this.ScreenManager.RemoveScreen(this);
        }

    }

    public override void HandleInput(InputState input)
    {
        // The A check passes null, so it accepts the button from any pad; playerIndex then names
        // the pad that pressed it, and the purchase is made for that player.
        PlayerIndex playerIndex;

        // Buy	
        if (input.IsNewButtonPress(Buttons.A, null, out playerIndex))
        {
            try
            {
                if (CanPlayerBuyGame(playerIndex))
                    Guide.ShowMarketplace(playerIndex);
                else
                {
                    this.ScreenManager.AddScreen(new NoBuyRightsEcranAchatErrorMenuScreen(XNAGame.Inst.GameData.texIntro, playerIndex), playerIndex);
                }
            }
            catch
            { }
        }
        // Back
        else if (input.IsNewButtonPress(Buttons.B, null, out playerIndex))
        {
            // Pops the top screen until a MainMenuScreen is on top, so a MainMenuScreen must lie
            // somewhere below this screen in the stack.
            while (!(ScreenManager.GetScreens()[ScreenManager.GetScreens().GetUpperBound(0)] is MainMenuScreen))
            {
                ScreenManager.RemoveScreen(ScreenManager.GetScreens()[ScreenManager.GetScreens().GetUpperBound(0)]);
            }
        }
    }

    /// <summary>
    /// A player may buy only when signed in, signed in to Live, and allowed to purchase content;
    /// every other case returns false.
    /// </summary>
    private bool CanPlayerBuyGame(PlayerIndex player)
    {
        SignedInGamer gamer = Gamer.SignedInGamers[player];

        if (gamer == null)
        {
            return false;
        }

        if (!gamer.IsSignedInToLive)
        {
            return false;
        }

        return gamer.Privileges.AllowPurchaseContent;
    }

    public override void Draw(GameTime gameTime)
    {
        XNAGame.Inst.GraphicsDevice.Clear(Color.Black);

        XNAGame.Inst.sb.Begin();

        XNAGame.Inst.sb.Draw(XNAGame.Inst.GameData.texEcranAchat, new Rectangle(0, 0, 1280, 720), Color.White);

        XNAGame.Inst.sb.End();
    }
}
