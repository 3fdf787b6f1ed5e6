/*
 * A single XNAGame is created lazily through Inst, and other code reaches the SpriteBatch,
 * GameData and audio through it. The constructor sets a 1280x720 back buffer and a fixed 16 ms
 * step, and pushes the background and intro screens onto the ScreenManager. Initialize builds the
 * XACT audio engine and banks and starts the menu music, and LoadContent loads the effect, the
 * SpriteBatch and the level data. Each Update ticks the audio engine, disposes stopped music cues
 * parked by PlayMusic, and fades the gamepad vibration.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;


/// <summary>
/// Le jeu sous XNA.
/// </summary>
public class XNAGame : Game
{

    /// <summary>
    /// Compile-time switches, all false here, used only where this class reads them.
    /// </summary>
    public const bool ALLUNLOCKED = false;
    public const bool CHEATMODE = false;//true to enable cheatmode, false otherwise.
    public const bool MUSICLESSMODE = false;
    public const bool INVINCIBLEMODE = false;
    public const bool DRAWMINIMAPMODE = false;
    public const bool ISFULLSCREEN = false;
    public const bool DRAWCOLCIRCLES = false;
    public const bool DRAWFPS = false;

    private static XNAGame m_xnaGame = null;

    public static XNAGame Inst
    {
        get
        {
            // The instance is created on first access, and every later call returns that same
            // object.
            if (m_xnaGame == null)
                m_xnaGame = new XNAGame();

            return m_xnaGame;
        }
    }

    GraphicsDeviceManager graphics;
    /// <summary>
    /// These assets are loaded in LoadContent and the results are discarded, so they only end up
    /// cached in the ContentManager.
    /// </summary>
    private static readonly string[] preloadAssets=
    {
            "gradient",
    };
    public ScreenManager screenManager;
    GameData m_gameData;
    public SpriteBatch sb;
    public Effect fxRocks;

    AudioEngine audioEngine;
    SoundBank m_cueBank;
    WaveBank m_bank;
    /// <summary>
    /// Five slots hold music cues that are still stopping after PlayMusic switched tracks. Update
    /// disposes each one once it reports IsStopped.
    /// </summary>
    Cue[] m_cuesToDispose = new Cue[5];
    Cue m_musicCue;
    /// <summary>
    /// Starting at -1 means the first random pick is never rejected.
    /// </summary>
    int m_lastRndNum = -1;

    public PlayerIndex? ControllingPlayer;

    public float VibrationLeft;
    public float VibrationRight;

    public GameLevel CurrentLevel;

    public XNAGame()
    {
        Content.RootDirectory = "Content";
        graphics = new GraphicsDeviceManager(this);
        Components.Add(new GamerServicesComponent(this));

        graphics.PreferredBackBufferWidth = 1280;
        graphics.PreferredBackBufferHeight = 720;
        graphics.SynchronizeWithVerticalRetrace = true;
        IsFixedTimeStep = true;
        // A 16 ms step gives about 62.5 updates per second.
        TargetElapsedTime = new TimeSpan(0, 0, 0, 0, 16);
        graphics.IsFullScreen = ISFULLSCREEN;//false only for dev
        Guide.SimulateTrialMode = ALLUNLOCKED;
        screenManager = new ScreenManager(this);
        Components.Add(screenManager);
        screenManager.AddScreen(new BackgroundScreen(), null);
        screenManager.AddScreen(new IntroScreen(), null);
        MathH.Intersects(new Vector2(0f, 0f), new Vector2(5f, 5f), new Vector2(2f, 4f), new Vector2(4.5f, 1f));
        
    }

    protected override void Initialize()
    {
        base.Initialize();
        // base.Initialize runs LoadContent first. The sound bank must exist before PlayMusic,
        // PlaySound or PlayRandomGameMusic are called.
        audioEngine = new AudioEngine(@"Content\BeachDiving.xgs");
        m_cueBank = new SoundBank(audioEngine, @"Content\Sound Bank.xsb");
        m_bank = new WaveBank(audioEngine, @"Content\Wave Bank.xwb");
        PlayMusic("Fun_Island_Party_full_mix_wav");
    }


    protected override void LoadContent()
    {
        foreach (string pathAsset in preloadAssets)
        {
            Content.Load<object>(pathAsset);
        }

        fxRocks = Content.Load<Effect>("fxRocks");

        sb = new SpriteBatch(base.GraphicsDevice);

        m_gameData = new GameData();
        m_gameData.LoadLevels();
    }

    protected override void Update(GameTime gameTime)
    {
        base.Update(gameTime);
        audioEngine.Update();
        // The range 0 to 4 covers all five parking slots.
        for (int i = 0; i <= 4; i++)
        {
            if (m_cuesToDispose[i] != null && m_cuesToDispose[i].IsStopped)
            {
                m_cuesToDispose[i].Dispose();
                m_cuesToDispose[i] = null;
            }
        }
        if (ControllingPlayer != null)
        {
            GamePad.SetVibration((PlayerIndex)ControllingPlayer, VibrationLeft, VibrationRight);
            // Vibration drops by 0.02 per update, so a full 1.0 reaches 0 after 50 updates, about
            // 0.8 s at 16 ms. The clamp also pulls any value above 1 back to 1.
            VibrationLeft = MathH.clamp(VibrationLeft - 0.02f, 0f, 1f);
            VibrationRight = MathH.clamp(VibrationRight - 0.02f, 0f, 1f);
        }
    }

    protected override void Draw(GameTime gameTime)
    {
        // The screen is cleared before the components, including the ScreenManager, draw over it.
        graphics.GraphicsDevice.Clear(Color.Black);
        base.Draw(gameTime);
    }

    public GameData GameData
    {
        get
        {
            return m_gameData;
        }
    }

    public void PlayMusic(string cueName)
    {
        if (m_musicCue != null)
        {
            // Asking for the cue already playing does nothing, so the track is not restarted.
            if (m_musicCue.Name == cueName)
            {
                return;
            }
            else
            {
                try
                {
                    // Any exception from Stop is swallowed, and the cue is still parked for
                    // disposal.
                    m_musicCue.Stop(AudioStopOptions.AsAuthored);
                }
                catch
                {
                }
                for (int i = 0; i <= 4; i++)
                {
                    // The old cue goes into the first empty slot, and Update disposes it after its
                    // authored stop finishes.
                    if (m_cuesToDispose[i] == null)
                    {
                        m_cuesToDispose[i] = m_musicCue;
                        break;
                    }
                }
            }
        }
        m_musicCue = m_cueBank.GetCue(cueName);
        m_musicCue.Play();
    }

    public void PlayRandomGameMusic()
    {
        int num;
        do
        {
            // The draw is repeated while it equals the previous pick, so two calls in a row never
            // choose the same number.
            num = MathH.RandomInt(0, 6);
        }
        while (num == m_lastRndNum);
        m_lastRndNum = num;
        if (num == 0)
        {
            PlayMusic("House_Of_Action");
        }
        else
        {
            if (num == 1)
            {
                PlayMusic("Team_Effort");
            }
            else
            {
                if (num == 2)
                {
                    PlayMusic("Toe_To_Toe");
                }
                else
                {
                    if (num == 3)
                    {
                        PlayMusic("Wave_Of_Energy");
                    }
                    else
                    {
                        if (num == 4)
                        {
                            PlayMusic("Steady_Towards_Victory_full_mix_wav");
                        }
                        else
                        {
                            if (num == 5)
                            {
                                PlayMusic("Cops_Coming_Close_full_mix_wav");
                            }
                            else
                            {
                                if (num == 6)
                                {
                                    PlayMusic("Never_Say_Lose_full_mix_wav");
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public void StopMusic()
    {
        if (m_musicCue != null)
        {
            try
            {
                // Unlike PlayMusic, the cue stops at once and is disposed here rather than parked.
                m_musicCue.Stop(AudioStopOptions.Immediate);
            }
            catch
            {
            }
            m_musicCue.Dispose();
            m_musicCue = null;
        }
    }

    public void PlaySound(string cueName)
    {
        // The cue is played without being kept, so it cannot be stopped or disposed from here.
        this.m_cueBank.PlayCue(cueName);
    }

    /// <summary>
    /// The device that we will save to.
    /// </summary>
    private StorageDevice m_storageDevice;
    public StorageDevice StorageDevice
    {
        get { return m_storageDevice; }
        set { m_storageDevice = value; }
    }

    /// <summary>
    /// Has the device been removed?
    /// </summary>
    private bool m_storageDeviceDiscarded;
    public bool StorageDeviceDiscarded
    {
        get { return m_storageDeviceDiscarded; }
        set { m_storageDeviceDiscarded = value; }
    }

    private StorageContainer m_storageContainer;
    public StorageContainer StorageContainer
    {
        get { return m_storageContainer; }
        set { m_storageContainer = value; }
    }
}
