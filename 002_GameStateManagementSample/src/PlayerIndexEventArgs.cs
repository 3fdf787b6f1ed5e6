/*
 * Event data that carries one PlayerIndex, set at construction and exposed read-only.
 */
using System;

using Microsoft.Xna.Framework;

public class PlayerIndexEventArgs : EventArgs
{
    public PlayerIndexEventArgs(PlayerIndex playerIndex)
    {
        this.playerIndex = playerIndex;
    }


    public PlayerIndex PlayerIndex
    {
        get { return playerIndex; }
    }

    PlayerIndex playerIndex;
}
