/*
 * Runs the pre-dive preview. It installs a PreviewCamera as the current level's camera, advances
 * it once for each input pass, and lets button A hurry it. When the camera reports done, it
 * removes itself, switches the level to a GameplayCamera that follows the diver and the boat, and
 * opens a DiveScreen for the same player. A pause press or a gamepad disconnect opens the pause
 * menu instead, and that branch does not tick the camera.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
namespace DreamDivers_2
{
	public class PreviewScreen : GameScreen
	{
		float m_pauseAlpha;
		PlayerIndex m_controllingPlayer;

		PreviewCamera m_camera;
		public PreviewScreen(PlayerIndex pControllingPlayer)
		{
			this.m_controllingPlayer = pControllingPlayer;
			this.ControllingPlayer = pControllingPlayer;
			TransitionOnTime = TimeSpan.FromSeconds(1.50);
			TransitionOffTime = TimeSpan.FromSeconds(0.50);
			this.IsPopup = false;

			// The preview starts 140 pixels left of the dive start and at the level's preview
			// depth.
			m_camera = new PreviewCamera(new Vector2(XNAGame.Inst.CurrentLevel.levelDescription.level.DiveStartX - 140, XNAGame.Inst.CurrentLevel.levelDescription.level.DivePreviewY));
			XNAGame.Inst.CurrentLevel.m_camera = m_camera;

			// One Update on every item before the first draw gives moving items their first-frame
			// state.
			foreach (var gi in XNAGame.Inst.CurrentLevel.levelDescription.level.gameItems)
			{ gi.Update(); }
		}

		public override void LoadContent()
		{
			ScreenManager.Game.ResetElapsedTime();
		}

		public override void UnloadContent()
		{
		}

		public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen)
		{
			base.Update(gameTime, inputState, otherScreenHasFocus, false);

			// Gradually fade in or out depending on whether we are covered by the pause screen.
			if (coveredByOtherScreen)
				m_pauseAlpha = Math.Min(m_pauseAlpha + 1f / 32, 1);
			else
				m_pauseAlpha = Math.Max(m_pauseAlpha - 1f / 32, 0);
		}

		public override void HandleInput(InputState input)
		{
			if (input == null)
				throw new ArgumentNullException("input");

			int playerIndex = (int)(ControllingPlayer.Value);

			KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
			GamePadState gamepadState = input.CurrentGamePadStates[playerIndex];

			bool gamePadDisconnected = !gamepadState.IsConnected && input.GamePadWasConnected[playerIndex];
			if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
			{
				this.ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
			}
			else
			{
				PlayerIndex throwawayPlayerIndex = PlayerIndex.Four;
				
				if (input.IsNewButtonPress(Buttons.A, ControllingPlayer, out throwawayPlayerIndex))
				{
					m_camera.GoFast();
				}
				
				// The camera advances here rather than in Update, once for each HandleInput call.
				m_camera.Tick();
				if (m_camera.isDone())
				{
					// The gameplay camera is installed before DiveScreen is added, so the new
					// screen draws with it from its first frame.
					XNAGame.Inst.screenManager.RemoveScreen(this);
					XNAGame.Inst.CurrentLevel.m_camera = new GameplayCamera(XNAGame.Inst.CurrentLevel.levelDescription, XNAGame.Inst.CurrentLevel.m_nageuse, XNAGame.Inst.CurrentLevel.m_bateau);
					XNAGame.Inst.screenManager.AddScreen(new DiveScreen(m_controllingPlayer), m_controllingPlayer);
				}
			}
		}

		public override void Draw(GameTime gameTime)
		{
			// Drawing is skipped while a non-popup screen covers this one.
			if (!IsCoveredByNonPopUp())
				XNAGame.Inst.CurrentLevel.Draw(true, GamePlayState.IsSwimming);
		}

	}
}
