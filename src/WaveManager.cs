/*
 * Runs the waves. Each physics step it spawns an enemy whenever _spawnRate seconds have passed,
 * and it starts the next wave after _waveDuration. The next wave raises the spawn frequency, opens
 * the inventory UI and sets the elite count to the wave number. It also resizes and clears the
 * spawner and destroys every enemy. The remaining time is shown as minutes and seconds.
 */
using TMPro;
using UnityEngine;

public class WaveManager : MonoBehaviour
{
    [SerializeField] 
    private float _waveDuration;

    [SerializeField] 
    private int _currentWave = 1;

    [SerializeField] 
    private InventoryUI _inventoryUI;
    [SerializeField] 
    private Spawner _spawner;
    [SerializeField] 
    private float _spawnRate;
    [SerializeField]
    private float _spawnCount;
    [SerializeField]
    private float _currentSpawnTime;
    [SerializeField]
    private float _currentWaveTime;
    [SerializeField]
    private TextMeshProUGUI _text;
    [SerializeField] 
    private int _eliteNumber;

    private void Start()
    {
        _inventoryUI = GetComponent<InventoryUI>();
        _spawner = GetComponent<Spawner>();
        // Sets the maximum spawns per wave: a 60 s wave at a 0.5 s rate gives 120.
        _spawner.SetMaxSpawnCount((int) Mathf.Floor(_waveDuration / _spawnRate));
    }

    private void FixedUpdate()
    {
        if (_currentSpawnTime >= _spawnRate)
        {
            _spawner.SpawnEnemy();
            _currentSpawnTime = 0;
        }
        else
        {
            _currentSpawnTime += Time.fixedDeltaTime;
        }

        if (_currentWaveTime >= _waveDuration)
        {
            NextWave();
            _currentWaveTime = 0;
        }
        else
        {
            _currentWaveTime += Time.fixedDeltaTime;
        }

        // Seconds are not zero-padded, so 65 s left shows as 1:5.
        _text.text = Mathf.Floor((_waveDuration - _currentWaveTime) / 60) + ":" +
                     Mathf.Floor((_waveDuration - _currentWaveTime) % 60);
    }

    private void NextWave()
    {
        _currentWave++;
        // The spawn interval shrinks with the wave number: wave 3 spawns every 1/3 s.
        _spawnRate = 1f / _currentWave;
        _inventoryUI.OpenInventory();
        _spawner.SetEliteCount(_currentWave);
        _spawner.SetMaxSpawnCount((int) Mathf.Floor(_waveDuration / _spawnRate));
        _spawner.Clear();
        foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            Destroy(enemy);
        }
    }
}
