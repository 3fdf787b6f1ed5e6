/*
 * Sets up and runs the game as one shared instance reached through Inst, which Main starts. The
 * constructor configures the window size, a fixed timestep, gamer services and the screen manager,
 * and queues the first screens. Initialize runs LoadContent, which preloads assets and creates the
 * sprite batch and level data, then loads the audio banks and starts the menu music. Other code
 * reads shared state from this instance: the sprite batch, game data, controlling player,
 * vibration levels, current level and storage objects.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;

public class XNAGame : Game
{
	
    GraphicsDeviceManager graphics;

    // By preloading any assets used by UI rendering, we avoid framerate glitches
    // when they suddenly need to be loaded in the middle of a menu transition.
    static readonly string[] preloadAssets =
    {
        "gradient",
    };



    public ScreenManager screenManager;

    public const bool CHEATMODE = false;
    public const bool MUSICLESSMODE = false;
    public const bool INVINCIBLEMODE = false;
    public const bool DRAWMINIMAPMODE = false;
    public const bool ISFULLSCREEN = false;
    private GameData m_gameData;
    
    public SpriteBatch sb;
    public Effect fxRocks;

    private AudioEngine audioEngine;
    private SoundBank m_cueBank;
    private Microsoft.Xna.Framework.Audio.WaveBank m_bank;
    private Cue m_musicCue;

    static XNAGame m_xnaGame = null;
    /// <summary>
    /// Creates the game on first access and returns that same instance afterwards.
    /// </summary>
    public static XNAGame Inst
    {
        get
        {
            if (m_xnaGame == null) m_xnaGame = new XNAGame();
            return m_xnaGame;
        }
    }
    public XNAGame()
    {
        Content.RootDirectory = "Content";

        graphics = new GraphicsDeviceManager(this);
        Components.Add(new GamerServicesComponent(this));

        graphics.PreferredBackBufferWidth = Globals.ScrResX;
        graphics.PreferredBackBufferHeight = Globals.ScrResY;

      
        IsFixedTimeStep = true;
        // A 16 ms step gives 62.5 updates per second.
        TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 16);

        graphics.IsFullScreen = ISFULLSCREEN;

        // This makes the Guide report that the game is running in trial mode.
        Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = true;

        // Create the screen manager component.
        screenManager = new ScreenManager(this);
        Components.Add(screenManager);

      

		 // Activate the first screens.
        screenManager.AddScreen(new BackgroundScreen(), null);
        screenManager.AddScreen(new IntroScreen(), null);
		
		Vector2 pos1 = new Vector2(0.0f, 0.0f), pos2 = new Vector2(5.0f, 5.0f);
		
		MathH.Intersects(pos1, pos2, new Vector2(2.0f, 4.0f), new Vector2(4.5f, 1.0f));
    }

    protected override void Initialize()
    {
        // base.Initialize runs LoadContent first. The audio banks are created afterwards, and they
        // must exist before PlayMusic reads m_cueBank.
        base.Initialize();

     
        audioEngine = new AudioEngine(@"Content\BeachDiving.xgs");
        m_cueBank = new SoundBank(audioEngine, @"Content\Sound Bank.xsb");
        m_bank = new WaveBank(audioEngine, @"Content\Wave Bank.xwb");

        PlayMusic("Mind_Over_Matter");
    }

    protected override void LoadContent()
    {

        // Preload any assets that might be useful later:
        foreach (string asset in preloadAssets)
        {
            Content.Load<object>(asset);
        }

        fxRocks = Content.Load<Effect>("fxRocks");

        sb = new SpriteBatch(GraphicsDevice);

        m_gameData = new GameData();

        m_gameData.LoadLevels();

    }

   
    protected override void Update(GameTime gameTime)
    {
        base.Update(gameTime);
        audioEngine.Update();
        
        // The vibration is applied, then lowered by 0.02 per update and kept within 0 to 1. A full
        // 1.0 fades out in 50 updates, about 0.8 seconds at the 16 ms step.
        if (ControllingPlayer.HasValue)
        {
            GamePad.SetVibration((PlayerIndex)ControllingPlayer, VibrationLeft, VibrationRight);

            VibrationLeft = MathH.clamp( VibrationLeft - 0.02f, 0.0f, 1.0f );
            VibrationRight = MathH.clamp(VibrationRight - 0.02f, 0.0f, 1.0f);
        }
        
    }

    protected override void Draw(GameTime gameTime)
    {
        
        graphics.GraphicsDevice.Clear(Color.Black);
        
        base.Draw(gameTime);
    }

    public GameData GameData
    {
        get { return m_gameData; }
    }


    public void PlayMusic(String cueName)
    {
        if (m_musicCue != null)
        {
            // Asking for the cue that is already held returns without restarting it. Otherwise the
            // old cue is stopped, with any stop error discarded, and disposed before the new one
            // plays.
            if (m_musicCue.Name == cueName) return;
            try
            {
                m_musicCue.Stop(AudioStopOptions.Immediate);
            }
            catch
            {
            }

            m_musicCue.Dispose();
            m_musicCue = null;
        }

        m_musicCue = m_cueBank.GetCue(cueName);
        m_musicCue.Play();



    }

    private int m_lastRndNum = -1;
    public void PlayRandomGameMusic()
    {
        int rndValue = -1;
        // This draws again until the value differs from the previous pick, so the same track is
        // not chosen twice in a row.
        do
        {
            rndValue = MathH.RandomInt(0, 3);
        } while (rndValue == m_lastRndNum);
        m_lastRndNum = rndValue;

        if (rndValue == 0)
        {
            PlayMusic("House_Of_Action");
        }
        else if (rndValue == 1)
        {
            PlayMusic("Team_Effort");
        }
        else if (rndValue == 2)
        {
            PlayMusic("Toe_To_Toe");
        }
        else if (rndValue == 3)
        {
            PlayMusic("Wave_Of_Energy");
        }
        else if (rndValue == 4)
        {
            PlayMusic("");
        }

    }

    public void StopMusic()
    {
        // Stop errors are discarded, so the cue is still disposed and cleared, and PlayMusic then
        // starts from an empty cue.
        if (m_musicCue != null)
        {
            try
            {
                m_musicCue.Stop(AudioStopOptions.Immediate);
            }
            catch
            {

            }

             m_musicCue.Dispose();
             m_musicCue = null;
        }
    }
        

    public void PlaySound(String cueName)
    {

        m_cueBank.PlayCue(cueName);
    }

    /// <summary>
    /// This is null when no player is set, and Update vibrates a pad only when it has a value.
    /// </summary>
    public PlayerIndex? ControllingPlayer;


#region Vibration and current level

    public float VibrationLeft = 0.0f;
    public float VibrationRight = 0.0f;

    public GameLevel CurrentLevel;


    #endregion

    #region Mes trucs


    StorageDevice m_storageDevice;
    bool m_storageDeviceDiscarded;
    StorageContainer m_storageContainer;

    public StorageDevice StorageDevice
    {
        get { return m_storageDevice; }
        set { m_storageDevice = value; }
    }
    public bool StorageDeviceDiscarded
    {
        get { return m_storageDeviceDiscarded; }
        set { m_storageDeviceDiscarded = value; }
    }
    public StorageContainer StorageContainer
    {
        get { return m_storageContainer; }
        set { m_storageContainer = value; }
    }

    #endregion


}


static class Program
{
    static void Main()
    {
        XNAGame.Inst.Run();
    }
}
