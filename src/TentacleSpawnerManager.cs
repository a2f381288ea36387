using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Activates one random inactive tentacle arm after a random delay between SpawntimeMin and
/// SpawnTimeMax.
/// </summary>
public class TentacleSpawnerManager : MonoBehaviour
{
    public Tentaclearm[] TentacleArms;
    public float SpawntimeMin;
    public float SpawnTimeMax;

    private float _nextSpawnTime;
    private float _spawntimeElapsed;

    void SetNextSpawntime()
    {
        _nextSpawnTime = Random.Range(SpawntimeMin, SpawnTimeMax);
    }
    // Start is called before the first frame update
    void Start()
    {
        SetNextSpawntime();
    }

    void SpawnTentacle()
    {
        // get not active tentacles
        List<Tentaclearm> freeTentacles = TentacleArms.Where(x => !x.isActiveAndEnabled).ToList();
        // When every arm is active, that spawn is skipped, but a new delay is still rolled.
        if (freeTentacles.Count == 0)
        {
            return;
        }

        // get one at random
        int index = Random.Range(0, freeTentacles.Count);

        // activate
        freeTentacles[index].gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        _spawntimeElapsed += Time.deltaTime;
        if (_spawntimeElapsed >= _nextSpawnTime)
        {
            // The timer resets to zero, so overshoot is dropped, unlike DamageDealerManager.
            _spawntimeElapsed = 0;
            SpawnTentacle();
            SetNextSpawntime();
        }
    }
}
