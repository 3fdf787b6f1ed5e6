/*
 * Moves a one-dimensional position from left and right input, with acceleration, a speed cap of
 * plus or minus MAX_SPEED and coasting to a stop when nothing is pressed. Each HandleInput call
 * applies one speed step and one position update, so it is meant to run once per frame.
 */
using Microsoft.Xna.Framework.Input;

public class Bateau {
    public float m_currentPos;
    public float m_currentSpeed;
    public const float MAX_SPEED=6;

    public Bateau(float pCurrentPos, float pCurrentSpeed)
    {
        m_currentPos=pCurrentPos;
        m_currentSpeed=pCurrentSpeed;        
    }

    public void HandleInput(InputState inputState) {
        //input
        if (inputState.IsButtonDown(Buttons.LeftThumbstickLeft, XNAGame.Inst.ControllingPlayer.Value) ||
            inputState.IsButtonDown(Buttons.DPadLeft, XNAGame.Inst.ControllingPlayer.Value) ||
            inputState.IsButtonDown(Buttons.RightThumbstickLeft, XNAGame.Inst.ControllingPlayer.Value)) {
                // A held left input subtracts 0.15 per call, so from rest it takes 40 calls to
                // reach -6.
                m_currentSpeed-=0.15f;
                if(m_currentSpeed<-MAX_SPEED)
                    m_currentSpeed=-MAX_SPEED;
        }
        else if (inputState.IsButtonDown(Buttons.LeftThumbstickRight, XNAGame.Inst.ControllingPlayer.Value) ||
            inputState.IsButtonDown(Buttons.DPadRight, XNAGame.Inst.ControllingPlayer.Value) ||
            inputState.IsButtonDown(Buttons.RightThumbstickRight, XNAGame.Inst.ControllingPlayer.Value)) {
                m_currentSpeed+=0.15f;
                if(m_currentSpeed>MAX_SPEED)
                    m_currentSpeed=MAX_SPEED;
        }
        else{//vitesse de déplacement ralenti si rien de pressé
            // With nothing pressed, speed moves 0.15 toward zero and is clamped there so it never
            // changes sign, e.g. 0.1 becomes 0, not -0.05.
            if(m_currentSpeed>0){
                m_currentSpeed-=0.15f;
                if(m_currentSpeed<0)
                    m_currentSpeed=0;
            }
            else if(m_currentSpeed<0){
                m_currentSpeed+=0.15f;
                if(m_currentSpeed>0)
                    m_currentSpeed=0;
            }
        }
        // The position moves by the speed as updated in this same call.
        m_currentPos+=m_currentSpeed;

        // Position is clamped to 300..30000 but speed is left as is, so held input keeps speed at
        // the cap while the position stays pinned.
        if(m_currentPos<300)   
            m_currentPos=300;
        
        if(m_currentPos>30000)   
            m_currentPos=30000;
        
    }
}
