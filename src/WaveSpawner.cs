/*
 * Runs the wave loop. After a countdown it shows the wave title and spawns enemies one every 0.1
 * seconds. Each enemy death reported through ReduceEnemies lowers the live count, and reaching
 * zero starts the next, larger wave. After the last wave, missions other than 4 and 5 spawn one
 * big monster, whose later death report completes the mission; missions 4 and 5 complete at once.
 * Colour, skybox, wave limit and spawn point set are picked by indexing arrays with the saved
 * mission number.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveSpawner : MonoBehaviour
{

    private Transform[] tf;
    public Transform[] placeToSpawn;
    public GameObject[] zombieToSpawm, waveSpawnerspointss, bigMonster;
    public float numberOfEnemiesSpawned, numberOfEnemieToSpawn, maxNuWave, waveNumber, timeBetweenWaveSpawn;
    public static WaveSpawner instance;
    public Text waveText, enemyText;
    public float[] maxWaves;
    public bool bigMonsterJustOnce, bigMonsterIsKilled, bigMonsterIsSpawned;
    public Color[] color;
    public Material[] secondSkybox;
    public AudioSource evilLaugh;
    public Light lighter;
    private bool justOnce = true;
    private int missionNumber;

    void Awake()
    {

        // Read in Awake so it is set before Start indexes the per-mission arrays; it must be a
        // valid index into each of them.
        missionNumber = PlayerPrefs.GetInt("MISSIONNUMBER");
    }
    void Start()
    {
        

        // Only the first spawner to start becomes the shared instance.
        if (instance == false)
        {
            instance = this;
        }

        if (missionNumber == 4)
        {
            numberOfEnemieToSpawn = 6f;
        }

        if(missionNumber == 1)
        {
            numberOfEnemieToSpawn = 4f;
        }

        
        Debug.Log("gg2");
        // Raises the play counter by one each start until it reaches 3.
        if (PlayerPrefs.GetInt("PlayedOnce") <= 2)
        {
            PlayerPrefs.SetInt("PlayedOnce", PlayerPrefs.GetInt("PlayedOnce") + 1);
        }
        Debug.Log("WHAT TJE " + PlayerPrefs.GetInt("PlayedOnce"));
        RenderSettings.ambientSkyColor = color[missionNumber];
        RenderSettings.skybox = secondSkybox[missionNumber];
        maxNuWave = maxWaves[missionNumber];

        // The result includes the parent's own transform at index 0, so spawn picks start from
        // index 1.
        placeToSpawn = waveSpawnerspointss[missionNumber].GetComponentsInChildren<Transform>();
        evilLaugh = GetComponent<AudioSource>();


    }

    void Update()
    {
        timeBetweenWaveSpawn -= Time.deltaTime;

        // With maxNuWave 3, waves are titled 1 to 3 while waveNumber runs 0 to 2; clearing the
        // third makes it 3 and this block runs once.
        if (waveNumber == maxNuWave && numberOfEnemiesSpawned == 0 && bigMonsterJustOnce == false)
        {
            bigMonsterJustOnce = true;
            bigMonsterIsSpawned = true;

            if (missionNumber != 4 && missionNumber != 5)
            {
                Instantiate(bigMonster[missionNumber], placeToSpawn[1].position, Quaternion.identity);
            }
            else
            {
                GuiManager.instance.missionComplete();
            }
        }
        


        // justOnce stops the wave from being restarted every frame until ReduceEnemies clears it.
        if (timeBetweenWaveSpawn <= 0 && waveNumber < maxNuWave && numberOfEnemiesSpawned == 0 && justOnce)
        {

            waveText.enabled = true;
            waveText.text = "Wave " + (waveNumber + 1);
            Invoke("waveTextDisable", 2.7f);
            Invoke("SpawnWaves", 0.1f);
            justOnce = false;
          
        }

    }
    void SpawnWaves() //when its spawning it pauses of 0.1 seconds before spawning different gameobjects at placeToSpawn[],not at same time
    {
        if (numberOfEnemiesSpawned < numberOfEnemieToSpawn)
        {
            // The integer form of Range excludes the upper bound, so every prefab index can be
            // picked.
            int zombie = UnityEngine.Random.Range(0, zombieToSpawm.Length);
            int space = UnityEngine.Random.Range(1, placeToSpawn.Length);

        // In mission 5 prefab 2 is skipped without being counted, and the retry below picks again.
        if(PlayerPrefs.GetInt("MISSIONNUMBER")==5 && zombie == 2)
            {
                print("Dont spawn");
            }
        else 
            {
            Instantiate(zombieToSpawm[zombie], placeToSpawn[space].position, Quaternion.identity);
            numberOfEnemiesSpawned++;

            enemyText.text = "Enemies " + numberOfEnemiesSpawned + "/" + numberOfEnemieToSpawn;
        }
            // Reschedules itself until the wave's quota is reached.
            Invoke("SpawnWaves", 0.1f);
        }
    }

    public void ReduceEnemies()
    {
        // numberOfEnemiesSpawned serves here as the count of enemies still alive.
        numberOfEnemiesSpawned--;

        enemyText.text = "Enemies " + numberOfEnemiesSpawned + "/" + numberOfEnemieToSpawn;

        if (numberOfEnemiesSpawned == 0)
        {
            justOnce = true;

            timeBetweenWaveSpawn = 2f;
            // Each cleared wave adds two enemies, so mission 1 goes 4, 6, 8.
            numberOfEnemieToSpawn = numberOfEnemieToSpawn+2f;
            waveNumber++;
        }
             
        // Once the big monster is out, any death report ends the mission.
        if (bigMonsterIsSpawned)
        {
                GuiManager.instance.missionComplete();
        }
    }


    public void waveTextDisable()
    {
        waveText.enabled = false;
    }
}
