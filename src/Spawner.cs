/*
 * Spawns the enemy prefab on the edge of a rectangle and promotes a chosen spawn to elite.
 * _randomNumber holds the spawn index that becomes elite. When it is 0, a new index later than
 * _spawnCount is drawn. Clear resets both counters for a new wave.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    [SerializeField] 
    private int _eliteCount = 1;
    
    [SerializeField] 
    private float topLine;
    [SerializeField] 
    private float botLine;
    [SerializeField] 
    private float leftLine;
    [SerializeField] 
    private float rightLine;
    
    [SerializeField] 
    private GameObject enemy;

    [SerializeField] private int _maxSpawnCount;
    [SerializeField] private int _spawnCount;
    [SerializeField] private int _randomNumber;

    public void SpawnEnemy()
    {
        // Border 0 uses the top or bottom edge with a random x, and border 1 uses the right or
        // left edge with a random y. The sides value mirrors the point through the origin; for
        // example, sides -1 with border 0 puts y at -topLine.
        int border = Random.Range(0, 2);
        int sides = Random.Range(0, 2) == 0 ? -1 : 1;
        float x = border == 0 ? 
            Random.Range(leftLine, rightLine) * sides :
            rightLine * sides;
        float y = border == 0 ? 
            topLine * sides :
            Random.Range(topLine, botLine) * sides;
        var newEnemy = Instantiate(enemy, new Vector3(x, y, 0), Quaternion.identity);
        if (_randomNumber == 0)
        {
            // The index is drawn from [_spawnCount + 1, _maxSpawnCount), so the elite always comes
            // at a later spawn. For example, after spawn 3 with a maximum of 10, it is one of 4–9.
            _randomNumber = Random.Range(_spawnCount + 1, _maxSpawnCount);
        }

        if (_randomNumber == _spawnCount)
        {
            newEnemy.GetComponent<Enemy>().SetElite();
            _eliteCount--;
            // When the count reaches 0, _randomNumber keeps its matched value, which _spawnCount
            // then passes, so no further elite is chosen.
            if (_eliteCount != 0)
            {
                _randomNumber = 0;
            }
        }
        _spawnCount++;
    }

    public void Clear() => _spawnCount = _randomNumber = 0;

    public void SetEliteCount(int count) => _eliteCount = count;

    public void SetMaxSpawnCount(int maxSpawnCount) => _maxSpawnCount = maxSpawnCount;
}
