/*
 * Runs one arena session: each wave spawns a random batch of enemies, and once enough kills are
 * counted a 6.5 second break leads into the next, larger batch. Update drives the loop every
 * frame: it compares ControlKillCount with the wave's enemy count, runs the break timer and
 * watches the player's death flag. On death, StopArena freezes time and grants ten of each
 * resource per wave reached. It then saves the loaded slot, adds this run's kills to the slot's
 * totals and updates its record wave. Continue restores time and loads the home scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaManager : MonoBehaviour
{
    public int FrogKillCount;
    public int BullKillCount;
    public int InsectKillCount;
    public int WaveCount;

    public Text OverlayKillCount;
    public Text OverlayWaveCount;
    public Text OverlayEndKillCount;
    public Text OverlayEndWaveCount;
    public Text OverlayFrog;
    public Text OverlayBull;
    public Text OverlayInsect;
    public Text Wood, Stone, Food;


    public GameObject EndScreen;
    public GameObject NewRecord;
    public Button ContinueButton;


    public LoadScene Loader;
    public Transform SpawnHeight;
    public Transform Player;
    public SFXManager sfx;
    public Camera cam;
    public GiveHealth Hpack1;
    public GiveHealth Hpack2;

    public GameObject FrogPrefab;
    public GameObject BullPrefab;
    public GameObject InsectPrefab;

    public AudioClip WelcomeSound;
    public AudioClip PrepareSound;
    public AudioClip FightSound;
    public AudioClip DeadSound;

    public AudioClip MLGSound;

    /// <summary>
    /// Kills counted in the current wave. It is reset to 0 when a wave starts and again when it
    /// ends, and the wave ends in the frame it equals AmountOfEnemies.
    /// </summary>
    public int ControlKillCount;
    public int RequiredKills;
    int AmountOfEnemies;
    bool Sound;

    /// <summary>
    /// Seconds left in the break between waves; it only counts down while TimerActive is set.
    /// </summary>
    float WaveTimer;
    bool TimerActive;

    void Start()
    {
        // Announcer clips play only when the ARENASOUND preference is exactly 1; a missing key
        // reads as 0 and leaves them off.
        if(PlayerPrefs.GetInt("ARENASOUND") == 1)
        {
            Sound = true;
            CreateAnnouncer(WelcomeSound);
        }
        else
        {
            Sound = false;
        }

        // The first wave starts at once. The continue button stays disabled until StopArena
        // enables it along with the end screen.
        StartWave();
        ContinueButton.interactable = false;
    }

    void Update()
    {
        OverlayKillCount.text = ((FrogKillCount + BullKillCount + InsectKillCount).ToString());

        // Resetting the counter right after EndWave keeps this check from firing again on every
        // frame of the break, because AmountOfEnemies is always at least 1.
        if(ControlKillCount == AmountOfEnemies)
        {
            EndWave();
            ControlKillCount = 0;
        }

        if(TimerActive)
        {
            // Time.deltaTime becomes 0 once StopArena sets timeScale to 0, so the break countdown
            // also stops after death.
            WaveTimer -= Time.deltaTime;
            if(WaveTimer <= 0)
            {
                StartWave();
                TimerActive = false;
            }
        }

        // The end-screen check makes StopArena run only once: StopArena activates EndScreen, so
        // later frames with the player still dead skip this call.
        if(Player.GetComponent<Player>().IsDead && !EndScreen.activeSelf)
        {
            StopArena();
        }

    }

    void CreateAnnouncer(AudioClip audio)
    {
        GameObject Announcer = new GameObject("AnnouncerAudio");
        Announcer.transform.SetParent(Player.gameObject.transform);
        Announcer.transform.localPosition = Vector3.zero;
        AudioSource AnnouncerAudio = Announcer.AddComponent<AudioSource>();
        AnnouncerAudio.clip = audio;
        // A spatial blend of 0 plays the clip fully in 2D, so its loudness does not depend on
        // where the listener is.
        AnnouncerAudio.spatialBlend = 0.0f;
        AnnouncerAudio.volume = 0.8f;
        AnnouncerAudio.Play();
        Announcer.AddComponent<AutoDestroyAudioObject>();
    }

    void StartWave()
    {
        ControlKillCount = 0;
        // WaveCount is raised before the table below is read, so the call from Start makes wave 1.
        WaveCount += 1;
        OverlayWaveCount.text = WaveCount.ToString();

        // The integer Random.Range leaves out its upper bound. Waves 1 to 4 spawn 1 or 2 enemies,
        // 5 to 9 spawn 2 or 3, 10 to 14 spawn 3 or 4, 15 to 19 spawn 4 or 5, and wave 20 onward
        // spawns 5 or 6.
        if (WaveCount < 5) { AmountOfEnemies = Random.Range(1, 3); }
        else if(WaveCount < 10) { AmountOfEnemies = Random.Range(2, 4); }
        else if(WaveCount < 15) { AmountOfEnemies = Random.Range(3, 5); }
        else if (WaveCount < 20) { AmountOfEnemies = Random.Range(4, 6); }
        else { AmountOfEnemies = Random.Range(5, 7); }

        RequiredKills = AmountOfEnemies;


        for (int i = 0; i < AmountOfEnemies; i++)
        {
            // Gives 1, 2 or 3 with equal chance, which selects a frog, a bull or an insect below.
            int TypeOfEnemy = Random.Range(1, 4);
            int RightOrLeft = Random.Range(1, 5);
            // SpawnPoint is the SpawnHeight transform itself, not a copy. Each spawn therefore
            // moves SpawnHeight to a random x between 7.5 and 75, keeping its current y and z.
            Transform SpawnPoint = SpawnHeight;
            float SpawnX = Random.Range(7.5f, 75.0f);
            SpawnPoint.position = new Vector3(SpawnX, SpawnPoint.position.y, SpawnPoint.position.z);


            if (TypeOfEnemy == 1)
            {
                GameObject EnemyClone = Instantiate(FrogPrefab, SpawnPoint.position, Quaternion.identity);
                // Each enemy is handed this manager, the sound manager and the player; frogs and
                // bulls also get the camera for their shake component.
                EnemyClone.GetComponent<FrogAI>().arena = this;
                EnemyClone.GetComponent<FrogAI>().sfx = sfx;
                EnemyClone.GetComponent<FrogAI>().Player = Player;
                EnemyClone.GetComponent<CameraShake>().MainCamera = cam;
            }
            else if (TypeOfEnemy == 2)
            {
                GameObject EnemyClone = Instantiate(BullPrefab, SpawnPoint.position, Quaternion.identity);
                EnemyClone.GetComponent<BullAIOverhaul>().arena = this;
                EnemyClone.GetComponent<BullAIOverhaul>().sfx = sfx;
                EnemyClone.GetComponent<BullAIOverhaul>().Player = Player;
                EnemyClone.GetComponent<CameraShake>().MainCamera = cam;
            }
            else if (TypeOfEnemy == 3)
            {
                // Insects are placed at a depth of 14 before being created, instead of at the
                // spawn point's own z.
                Vector3 InsectPosition = new Vector3(SpawnPoint.position.x, SpawnPoint.position.y, 14f);
                GameObject EnemyClone = Instantiate(InsectPrefab, InsectPosition, Quaternion.identity);
                EnemyClone.GetComponent<InsectAI>().arena = this;
                EnemyClone.GetComponent<InsectAI>().sfx = sfx;
                EnemyClone.GetComponent<InsectAI>().Player = Player;
            }

        }

        // Wave 1 gets no fight call because Start has just played the welcome clip; wave 20 plays
        // MLGSound instead of FightSound.
        if(Sound && WaveCount != 1)
        {
            if (WaveCount == 20)
            {
                CreateAnnouncer(MLGSound);
            }
            else
            {
                CreateAnnouncer(FightSound);
            }
        }
        
    }

    void EndWave()
    {
        if(Sound)
        {
            CreateAnnouncer(PrepareSound);
        }

        // Both health packs are switched back on at every break.
        Hpack1.gameObject.SetActive(true);
        Hpack2.gameObject.SetActive(true);
        // Example: at 60 frames per second the countdown reaches 0 after about 390 frames, and
        // then Update starts the next wave and clears TimerActive.
        WaveTimer = 6.5f;
        TimerActive = true;
    }

    void StopArena()
    {
        if(Sound)
        {
            CreateAnnouncer(DeadSound);
        }
        

        // With a time scale of 0, physics and every deltaTime-based countdown stay frozen while
        // the end screen is up.
        Time.timeScale = 0f;
        // WaveCount includes the wave the player died in, so dying during wave 7 gives 70 each of
        // wood, stone and food.
        int Reward = WaveCount * 10;

        GameInformation.Wood += Reward;
        GameInformation.Stone += Reward;
        GameInformation.Food += Reward;
        Wood.text = Reward.ToString();
        Stone.text = Reward.ToString();
        Food.text = Reward.ToString();

        OverlayEndKillCount.text = ((FrogKillCount + BullKillCount + InsectKillCount).ToString());
        OverlayEndWaveCount.text = WaveCount.ToString();
        OverlayFrog.text = FrogKillCount.ToString();
        OverlayBull.text = BullKillCount.ToString();
        OverlayInsect.text = InsectKillCount.ToString();

        // The reward has already been added to GameInformation, so it is part of what the slot
        // save writes. A LoadedSave outside 1 to 3 runs none of these saves.
        if(GameInformation.LoadedSave == 1)
        {
            Save.SavePlayerOne();
        }
        else if (GameInformation.LoadedSave == 2)
        {
            Save.SavePlayerTwo();
        }
        else if (GameInformation.LoadedSave == 3)
        {
            Save.SavePlayerThree();
        }

        // Totals are kept per slot under keys like FrogKills2. A key that was never written reads
        // as 0, so the first run simply stores its own count.
        PlayerPrefs.SetInt("FrogKills" + GameInformation.LoadedSave, PlayerPrefs.GetInt("FrogKills" + GameInformation.LoadedSave) + FrogKillCount);
        PlayerPrefs.SetInt("BullKills" + GameInformation.LoadedSave, PlayerPrefs.GetInt("BullKills" + GameInformation.LoadedSave) + BullKillCount);
        PlayerPrefs.SetInt("InsectKills" + GameInformation.LoadedSave, PlayerPrefs.GetInt("InsectKills" + GameInformation.LoadedSave) + InsectKillCount);

        // Only a strictly higher wave counts as a record, so matching the stored record shows no
        // banner and leaves the stored value as it is.
        if(WaveCount > PlayerPrefs.GetInt("RECORD" + GameInformation.LoadedSave))
        {
            NewRecord.SetActive(true);
            PlayerPrefs.SetInt("RECORD" + GameInformation.LoadedSave, WaveCount);
        }
        
        EndScreen.SetActive(true);
        ContinueButton.interactable = true;


        
    }

    public void Continue()
    {
        // timeScale is global and stays set across scene loads, so it must be restored before
        // leaving or the home scene would start frozen.
        Time.timeScale = 1f;
        Loader.StartLoadingRemote("HomeInstance");
    }
}
