/*
 * Loads the assets shared by every level once, through XNAGame.Inst.Content. The constructor loads
 * the menu textures, the sprite sheet mainTex and the HitTheRoad font, then builds tilesets from
 * the image table. Levels are loaded separately by LoadLevels, because item loaders read
 * XNAGame.Inst.GameData.tilesets. That lookup only works once this object has been constructed and
 * is reachable through XNAGame.Inst. Game items draw their sprites from mainTex, using source
 * rectangles taken from tilesets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

// Holds the various game datas : the database informations, the images : all that can be shared amongst all levels

public class GameData
{
    public string dataFolder;
    public string imageFolder;

    /// <summary>
    /// The shared sprite sheet that GameItem Draw methods draw from, using each GameImage's
    /// srcRect.
    /// </summary>
    public Texture2D mainTex;

    public SpriteFont hitTheRoad;

    public GameSavedData SavedData;

    public Texture2D texMenuItem_NewGameEnabled;
    public Texture2D texMenuItem_CreditsEnabled;
    public Texture2D texMenuItem_PurchaseEnabled;
    public Texture2D texMenuItem_QuitEnabled;
    public Texture2D texMenuItem_ResumeGametEnabled;
    public Texture2D texMenuItem_QuitGameEnabled;

    /// <summary>
    /// MenuEntry draws one of these two textures behind the selected entry, switching between them
    /// over time.
    /// </summary>
    public Texture2D texMenuFee1;
    public Texture2D texMenuFee2;

    public Texture2D texCredits;
    public Texture2D texEcranAchat;

    public Texture2D texMainMenu;
    public Texture2D texIntro;
    public Texture2D texDeathMenu;

    public Texture2D texMenuTip1;
    public Texture2D texMenuTip2;
    public Texture2D texMenuTip3;
    public Texture2D texMenuTip4;
    public Texture2D texMenuTip5;
    public Texture2D texMenuTip6;

    // The images for the gameItems. Tileset is referenced first by their names, then the image inside the tileset
    public Dictionary<String, Dictionary<String, GameImage>> tilesets;

    /// <summary>
    /// Stays null until LoadLevels is called.
    /// </summary>
    public List<Level> levels = null;

    public GameData()
    {
        // Load all preloaded textures
        texMenuItem_NewGameEnabled = XNAGame.Inst.Content.Load<Texture2D>("Menus/NewGameEnabled");
        texMenuItem_CreditsEnabled = XNAGame.Inst.Content.Load<Texture2D>("Menus/CreditsEnabled");
        texMenuItem_PurchaseEnabled = XNAGame.Inst.Content.Load<Texture2D>("Menus/PurchaseEnabled");
        texMenuItem_QuitEnabled = XNAGame.Inst.Content.Load<Texture2D>("Menus/QuitEnabled");
        texMenuItem_ResumeGametEnabled = XNAGame.Inst.Content.Load<Texture2D>("Menus/ResumeGameEnabled");
        texMenuItem_QuitGameEnabled = XNAGame.Inst.Content.Load<Texture2D>("Menus/QuitGameEnabled");
        

        texMenuFee1 = XNAGame.Inst.Content.Load<Texture2D>("Menus/MenuFee1");
        texMenuFee2 = XNAGame.Inst.Content.Load<Texture2D>("Menus/MenuFee2");
       
        texCredits = XNAGame.Inst.Content.Load<Texture2D>("Menus/Credits");
        texEcranAchat = XNAGame.Inst.Content.Load<Texture2D>("Menus/EcranAchat");

        texMainMenu = XNAGame.Inst.Content.Load<Texture2D>("Menus/MainMenu");
        texIntro = XNAGame.Inst.Content.Load<Texture2D>("Menus/Intro");
        texDeathMenu = XNAGame.Inst.Content.Load<Texture2D>("Menus/DeathMenu");

        texMenuTip1 = XNAGame.Inst.Content.Load<Texture2D>("Menus/Tip1");
        texMenuTip2 = XNAGame.Inst.Content.Load<Texture2D>("Menus/Tip2");
        texMenuTip3 = XNAGame.Inst.Content.Load<Texture2D>("Menus/Tip3");
        texMenuTip4 = XNAGame.Inst.Content.Load<Texture2D>("Menus/Tip4");
        texMenuTip5 = XNAGame.Inst.Content.Load<Texture2D>("Menus/Tip5");
        texMenuTip6 = XNAGame.Inst.Content.Load<Texture2D>("Menus/Tip6");

        // Loaded from "Sprites/_char". Item code looks up its images in the "char" tileset and
        // draws them from this texture.
        mainTex = XNAGame.Inst.Content.Load<Texture2D>("Sprites/_char");

        hitTheRoad = XNAGame.Inst.Content.Load<SpriteFont>("HitTheRoad");
    
        // Load Data from Database
        tilesets = DBGame.LoadGameImages();
    }

    /// <summary>
    /// Replaces any previously loaded levels with a fresh list from the level tables. It needs
    /// tilesets to be loaded already.
    /// </summary>
    public void LoadLevels()
    {
        levels = DBGame.LoadLevels();
    }
}
