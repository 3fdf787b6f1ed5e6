/*
 * A popup menu screen that stores a controlling player and a starting level index. Its update
 * defers to the base menu screen, and its input and draw overrides do nothing. The tutorial win
 * and loss notifications have empty bodies, so calling them changes no state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

public class TutorialScreen : MenuScreen
{
    public int m_currentLevelIndex;

    public TutorialScreen(PlayerIndex pControllingPlayerIndex, int startLevelIndex) : base("") {
        this.ControllingPlayer = pControllingPlayerIndex;

        this.IsPopup = true;

        m_currentLevelIndex = startLevelIndex;
    }

    public override void Update(GameTime gameTime, InputState inputState, bool otherScreenHasFocus, bool coveredByOtherScreen) {
        base.Update(gameTime, inputState, otherScreenHasFocus, coveredByOtherScreen);
    }

    public void NotifyTutorialLevelWon() {
    }

    public void NotifyTutorialLevelLost() {
    }


    public override void HandleInput(InputState input) {
        //Nothing to do here...
    }
    public override void Draw(GameTime gameTime) {
        //Nothing to do here...
    }
}
