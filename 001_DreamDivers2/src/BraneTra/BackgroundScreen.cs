using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace BraneTra
{
    /// <summary>
    /// This simple helper class shows how to implement a screen that displays
    /// a fullscreen background texture. If you use this for all your menu backgrounds,
    /// you will only need to load the texture once, even if you navigate back and
    /// forth between several different menu screens.
    /// </summary>
    class BackgroundScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        Texture2D backgroundTexture;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public BackgroundScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }



        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MainMenuScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            // The manager belongs to this screen and is created only on the first load. A later
            // load reuses it, so the texture comes from its cache.
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

            backgroundTexture = content.Load<Texture2D>(@"Menus\intro");
        }


        /// <summary>
        /// Unloads graphics content for this screen.
        /// </summary>
        public override void UnloadContent()
        {
            // LoadContent must have run first, since content is only created there. Unloading
            // drops everything this manager loaded.
            content.Unload();
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the background screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen: it is
        /// supposed to be covered, after all! This overload forces the
        /// coveredByOtherScreen parameter to false in order to stop the base
        /// Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, InputState inputState,bool otherScreenHasFocus,bool coveredByOtherScreen)
        {
            base.Update(gameTime, inputState, otherScreenHasFocus, false);
        }


        /// <summary>
        /// Draws the background screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // The texture is stretched to the current viewport, so its aspect ratio is not kept.
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);


            spriteBatch.Begin();

            // All three channels are scaled by TransitionAlpha while alpha stays opaque, so the
            // background fades to black rather than turning transparent. For example,
            // TransitionAlpha 0.5 gives the tint (127, 127, 127).
            spriteBatch.Draw(backgroundTexture, fullscreen,
                             new Color((int)(TransitionAlpha * 255), (int)(TransitionAlpha * 255), (int)(TransitionAlpha * 255)));

            spriteBatch.End();
        }


        #endregion
    }
} // BraneTra
