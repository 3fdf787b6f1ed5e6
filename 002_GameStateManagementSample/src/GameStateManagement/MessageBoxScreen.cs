using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// Popup that asks the player to confirm a message: select raises Accepted and closes it, B or
    /// Back closes it without raising it.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        string m_message;
        Texture2D m_gradientTexture;

        public event EventHandler<PlayerIndexEventArgs> Accepted;

        public MessageBoxScreen(string message)
        {
            m_message = message;

            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            // XNAGame preloads it, so this comes from the content cache.
            m_gradientTexture = ScreenManager.Game.Content.Load<Texture2D>("gradient");
        }

        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;

            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));

                ExitScreen();
            }
            else if (input.IsNewButtonPress(Buttons.B, ControllingPlayer, out playerIndex) ||
                     input.IsNewButtonPress(Buttons.Back, ControllingPlayer, out playerIndex))
            {
                ExitScreen();
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteFont font = ScreenManager.Font;
            float alpha = TransitionAlpha / 255f;

            ScreenManager.FadeBackBufferToBlack(alpha * 2 / 3);

            // The message is centred, on the gradient with a margin around it.
            Vector2 textSize = font.MeasureString(m_message);
            Vector2 textPosition = (new Vector2(Globals.ScrResX, Globals.ScrResY) - textSize) / 2;
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16,
                                                          (int)textSize.X + 64, (int)textSize.Y + 32);

            XNAGame.Inst.sb.Begin();
            XNAGame.Inst.sb.Draw(m_gradientTexture, backgroundRectangle, Color.White * alpha);
            XNAGame.Inst.sb.DrawString(font, m_message, textPosition, Color.White * alpha);
            XNAGame.Inst.sb.End();
        }
    }
}
