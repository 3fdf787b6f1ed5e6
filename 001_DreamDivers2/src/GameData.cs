/*
 * Holds the shared assets of the game: the constructor loads menu textures, sprites and a
 * SpriteFont through XNAGame.Inst.Content, then builds tilesets with DBGame.LoadGameImages, so the
 * game and its content manager must exist first. Levels load separately through LoadLevels; until
 * that runs, levels stays null. GameItem_Corail reads mainTex and tilesets from the instance at
 * XNAGame.Inst.GameData.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

public class GameData
{
    public String dataFolder;
    public String imageFolder;
    public Texture2D mainTex, texMenuItem_TutorialEnabled, texMenuItem_NewGameEnabled, texMenuItem_NewGameDisabled, texMenuItem_CreditsEnabled, texMenuItem_PurchaseEnabled, texMenuItem_CongratsEnabled, texMenuItem_QuitEnabled,
        texMenuItem_ResumeGametEnabled, texMenuItem_QuitGameEnabled, texMenuItem_RestartEnabled, texMenuItem_HelpEnabled, texMenuFee1, texMenuFee2, texMenuFee3, texMenuFee4, texMenuFee5;
    public Texture2D texCredits, texEcranAchat, texMainMenu, texIntro, texMenuTip1, texMenuTip2, texMenuTip3, texMenuTip4, texMenuTip5, texMenuTip6, texOctopusDeath;
    public Texture2D texWater, texBackAlgue;
    public SpriteFont hitTheRoad;
    /// <summary>
    /// SavedData, dataFolder and imageFolder are not set by this class and stay null unless
    /// assigned elsewhere.
    /// </summary>
    public GameSavedData SavedData;
    /// <summary>
    /// Keyed first by tileset name, then by image name; GameItem_Corail reads
    /// tilesets["char"]["corail"], which throws KeyNotFoundException if either key is absent.
    /// </summary>
    public Dictionary<string, Dictionary<string, GameImage>> tilesets;
    public List<Level> levels;

    /// <summary>
    /// Each asset name is relative to the content root; a missing asset makes Load throw
    /// ContentLoadException, which leaves the constructor unfinished.
    /// </summary>
    public GameData()
    {
        this.texMenuItem_TutorialEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\TutorialEnabled");
        this.texMenuItem_NewGameEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\NewGameEnabled");
        this.texMenuItem_NewGameDisabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\NewGameDisabled");
        this.texMenuItem_CreditsEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\CreditsEnabled");
        this.texMenuItem_PurchaseEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\PurchaseEnabled");
        this.texMenuItem_CongratsEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\CongratsEnabled");
        this.texMenuItem_QuitEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\QuitEnabled");
        this.texMenuItem_ResumeGametEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\ResumeGameEnabled");
        this.texMenuItem_QuitGameEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\QuitGameEnabled");
        this.texMenuItem_RestartEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\RestartEnabled");
        this.texMenuItem_HelpEnabled = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\HelpEnabled");
        this.texMenuFee1 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\MenuFee1");
        this.texMenuFee2 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\MenuFee2");
        this.texMenuFee3 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\MenuFee3");
        this.texMenuFee4 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\MenuFee4");
        this.texMenuFee5 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\MenuFee5");
        this.texCredits = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Credits");
        this.texEcranAchat = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\EcranAchat");
        this.texMainMenu = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\MainMenu");
        this.texIntro = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Intro");
        this.texMenuTip1 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Tip1");
        this.texMenuTip2 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Tip2");
        this.texMenuTip3 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Tip3");
        this.texMenuTip4 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Tip4");
        this.texMenuTip5 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Tip5");
        this.texMenuTip6 = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\Tip6");
        this.texOctopusDeath = XNAGame.Inst.Content.Load<Texture2D>(@"Menus\octopusDeath");
        this.texWater = XNAGame.Inst.Content.Load<Texture2D>(@"Sprites\water");
        this.texBackAlgue = XNAGame.Inst.Content.Load<Texture2D>(@"Sprites\backAlgue");
        // mainTex is the sheet GameItem_Corail draws from, cutting out its image with the srcRect
        // taken from tilesets.
        this.mainTex = XNAGame.Inst.Content.Load<Texture2D>(@"Sprites\_char");
        this.hitTheRoad = XNAGame.Inst.Content.Load<SpriteFont>(@"HitTheRoad");
        this.tilesets = DBGame.LoadGameImages();
    }

    /// <summary>
    /// Each call replaces levels with the list DBGame.LoadLevels returns.
    /// </summary>
    public void LoadLevels()
    {
        this.levels = DBGame.LoadLevels();
    }  
}
