/*
 * The arena's jobs, each through the scene that the program builds and the commands it reads,
 * then the branches they rest on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Every test starts from an arena built by the constructor, which xUnit runs once per test, and
/// drives it only through text commands handed to Program.Run: axes, mouse position, clicks, keys,
/// button names and frame counts. Results are read back from the scene by object name, from
/// components, and from private fields through reflection. Copies made by Instantiate are found by
/// their "(Clone)" suffix, which Serialized.Copy appends to the original's name. Helpers place a
/// standing enemy, spawn a wave of twenty, or equip an artifact so that the tests can check
/// weapons, waves, drops and the inventory screen.
/// </summary>
public class ArenaTests
{
    public ArenaTests()
    {
        // One frame runs after the build, so each test's own commands start from a scene that has
        // already been through a frame.
        Arena.Build();
        Run("frames 1");
    }

    /// <summary>
    /// GameObject.Find runs on every access, so the player is always looked up in the current
    /// scene.
    /// </summary>
    private static GameObject Player => GameObject.Find("Player");
    private static Inventory Inventory => Player.GetComponent<Inventory>();
    private static Health PlayerHealth => Player.GetComponent<Health>();

    private static void Run(params string[] lines) => Array.ForEach(lines, line => Program.Run(line));

    /// <summary>
    /// First throws when no object has the name; Count below returns 0 in that case instead.
    /// </summary>
    private static GameObject Object(string name) => Loop.Objects.First(o => o.name == name);

    private static int Count(string name) => Loop.Objects.Count(o => o.name == name);

    private static string[] Children(string name) => Object(name).transform.Cast<Transform>().Select(t => t.gameObject.name).ToArray();

    /// <summary>
    /// Reads a non-public instance field by name; the name must be declared on the type or one of
    /// its bases.
    /// </summary>
    private static object Field(object target, string name)
    {
        var type = target.GetType();
        FieldInfo field;
        // GetField with NonPublic skips private fields declared on base classes, so the loop
        // climbs BaseType until one type declares the field.
        while ((field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic)) == null)
        {
            type = type.BaseType;
        }
        return field.GetValue(target);
    }

    /// <summary>An enemy from the scene's prefab that stays where it is put.</summary>
    private static GameObject StandingEnemy(float x, float y)
    {
        // Serialized.Copy runs Loop.Wake before Instantiate returns, so Initialize below is
        // applied to an enemy that has already woken.
        var enemy = UnityEngine.Object.Instantiate(Object("Enemy"), new Vector3(x, y, 0), Quaternion.identity);
        enemy.GetComponent<Move>().Initialize(0);
        return enemy;
    }

    /// <summary>Spawns twenty enemies from the arena's spawner, which picks elites among the first two, and returns them in order.</summary>
    private static List<GameObject> SpawnTwenty(int eliteCount)
    {
        // The limit of two and the elite count must be set before spawning, since SpawnEnemy reads
        // them for each of the twenty calls.
        var spawner = Object("UI").GetComponent<Spawner>();
        spawner.SetEliteCount(eliteCount);
        spawner.SetMaxSpawnCount(2);
        for (int i = 0; i < 20; i++)
        {
            spawner.SpawnEnemy();
        }
        // Collects every "Enemy(Clone)" in Loop.Objects order, so any enemy spawned earlier would
        // also be counted.
        return Loop.Objects.Where(o => o.name == "Enemy(Clone)").ToList();
    }

    /// <summary>Adds the artifact to the inventory and puts it in the next free slot.</summary>
    private static Artifact Equip(string name)
    {
        var asset = Resources.Load<ArtifactObject>(name);
        // AddArtifact makes the artifact owned and AddActive puts it in a slot; the frame lets the
        // slot take effect before it is read.
        Inventory.AddArtifact(asset);
        Inventory.AddActive(asset);
        Run("frames 1");
        // The indexer throws if the asset was not registered by AddArtifact.
        return Inventory.GetArtifacts()[asset];
    }

    [Fact]
    public void PlayerMovesWithTheAxesAndFacesTheMouse()
    {
        Run("move 1 0", "mouse 3 4", "frames 11");
        var player = Player.transform;
        Assert.Equal(1f, player.position.x, 3);
        Assert.Equal(0f, player.position.y);
        // Facing is rotation times up; a dot product above 0.999 means it points within about 2.6
        // degrees of the mouse.
        Assert.True(Vector3.Dot(player.rotation * Vector3.up, (new Vector3(3, 4, 0) - player.position).normalized) > 0.999f);
    }

    [Fact]
    public void PlayerStartsWithTheBulletArtifactInTheLeftSlot()
    {
        var bullet = Resources.Load<ArtifactObject>("BulletArtifact");
        Assert.Equal(new[] { bullet }, Inventory.GetArtifacts().Keys);
        Assert.IsType<BulletArtifact>(Inventory.GetLeft());
        Assert.Null(Inventory.GetRight());
        Assert.Equal(6, Inventory.GetAllArtifacts().Length);
    }

    [Fact]
    public void ClicksFireTheActiveArtifactsOnlyWhenReady()
    {
        Equip("ShieldArtifact");
        // The second left click comes one frame after the first and fires nothing, because the
        // bullet is still cooling down; the right click raises the shield.
        Run("mouse 5 0", "click 0", "frames 1", "click 0", "frames 1", "click 1", "frames 1");
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.Equal(50, PlayerHealth.GetTemporaryHealth());
        // About 27 frames after the first shot, the bullet is ready again.
        Run("frames 25", "click 0", "frames 1");
        Assert.Equal(2, Count("Bullet(Clone)"));
    }

    [Fact]
    public void BulletHurtsTheEnemyItHitsOnceAndIsGoneWithoutHurtingThePlayer()
    {
        var enemy = StandingEnemy(3, 0);
        Run("mouse 3 0", "click 0", "frames 30");
        // The standing enemy starts at 30, as the untouched enemy in the sun strike test shows, so
        // one bullet costs it 10.
        Assert.Equal(20, enemy.GetComponent<Health>().GetCurrentHealth());
        Assert.Equal(0, Count("Bullet(Clone)"));
        Assert.Equal(100, PlayerHealth.GetCurrentHealth());
    }

    [Fact]
    public void DashCarriesThePlayerAlongItsLastDirectionWhileLocked()
    {
        Equip("DashArtifact");
        Run("move 0 1", "frames 2", "move 0 0", "click 1", "frames 1");
        var start = Player.transform.position.y;
        // The new input points along x, yet the player keeps rising along y while the dash locks
        // movement.
        Run("move 1 0", "frames 5");
        Assert.True(Player.GetComponent<Move>().Locked());
        Assert.Equal(start + 2, Player.transform.position.y, 3);
        Assert.Equal(0, Player.transform.position.x);
        Run("frames 6");
        Assert.False(Player.GetComponent<Move>().Locked());
    }

    [Fact]
    public void ShieldAbsorbsHitsUntilItsDurationEnds()
    {
        Equip("ShieldArtifact");
        Run("click 1", "frames 1");
        StandingEnemy(0, 0);
        Run("frames 1");
        // The enemy overlaps the player: its hit of 10 takes the shield from 50 to 40 and leaves
        // the current health at 100.
        Assert.Equal((40f, 100f), (PlayerHealth.GetTemporaryHealth(), PlayerHealth.GetCurrentHealth()));
        Run("frames 150");
        Assert.Equal(0, PlayerHealth.GetTemporaryHealth());
    }

    [Fact]
    public void SunStrikeHurtsOnlyEnemiesWithinHalfItsSizeOfTheMouse()
    {
        Equip("SunStrikeArtifact");
        var inside = StandingEnemy(4, 0);
        var outside = StandingEnemy(5.6f, 0);
        Run("mouse 3 0", "click 1", "frames 2");
        // Scale 3 gives a radius of 1.5; the enemy at x 4 is 1 from the mouse at 3 and inside, and
        // the one at 5.6 is 2.6 away and outside.
        Assert.Equal(new Vector3(3, 3, 1), Object("SunStrikeCenter(Clone)").transform.localScale);
        Run("frames 50");
        Assert.Equal(0, Count("SunStrikeCenter(Clone)"));
        Assert.DoesNotContain(inside, Loop.Objects);
        Assert.Equal(30, outside.GetComponent<Health>().GetCurrentHealth());
        Assert.Equal(100, PlayerHealth.GetCurrentHealth());
    }

    [Fact]
    public void LaserBurnsEnemiesAlongItsFullLengthTowardTheMouse()
    {
        Equip("LaserArtifact");
        var enemy = StandingEnemy(4, 0);
        Run("mouse 5 0", "click 1", "frames 11");
        // The second point at y 8 is the laser's full length, with nothing in its way.
        Assert.Equal(8, Object("Laser(Clone)").GetComponent<LineRenderer>().GetPosition(1).y, 3);
        // Over these frames the beam takes 5.4 from the enemy's 30.
        Assert.Equal(24.6f, enemy.GetComponent<Health>().GetCurrentHealth(), 3);
        Assert.Equal(100, PlayerHealth.GetCurrentHealth());
    }

    [Fact]
    public void LaserStopsAtAColliderOnLayerOther()
    {
        Equip("LaserArtifact");
        var wall = new GameObject("Wall") { layer = LayerMask.NameToLayer("Other") };
        wall.AddComponent<CircleCollider2D>();
        wall.transform.position = new Vector3(2, 0, 0);
        var enemy = StandingEnemy(4, 0);
        Run("mouse 5 0", "click 1", "frames 11");
        // The beam ends at 1.5, short of the wall placed at 2, and the enemy behind the wall keeps
        // all 30.
        Assert.Equal(1.5f, Object("Laser(Clone)").GetComponent<LineRenderer>().GetPosition(1).y, 3);
        Assert.Equal(30, enemy.GetComponent<Health>().GetCurrentHealth());
    }

    [Fact]
    public void BlowoutPushesEnemiesAwayButNotThePlayer()
    {
        Equip("BlowoutArtifact");
        var enemy = StandingEnemy(1.5f, 0);
        Run("click 1", "frames 30");
        Assert.True(enemy.transform.position.x > 4);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(0, Count("BlowoutCenter(Clone)"));
    }

    [Fact]
    public void EnemiesChaseFaceAndHurtThePlayerWhoseDeathIsLogged()
    {
        var stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // 95 damage leaves 5, so one contact hit of 10 gives the -5 checked below: health goes
        // below zero and the death is only written to the log.
        PlayerHealth.TakeDamage(95);
        var enemy = UnityEngine.Object.Instantiate(Object("Enemy"), new Vector3(3, 0, 0), Quaternion.identity);
        Run("frames 60");
        // Console output is restored before asserting, so later output is not written into the
        // log.
        Console.SetOut(stdout);
        // The enemy started at x 3 and faces -x, toward the player at the origin.
        Assert.True(Vector3.Dot(enemy.transform.rotation * Vector3.up, new Vector3(-1, 0, 0)) > 0.99f);
        Assert.Equal(-5, PlayerHealth.GetCurrentHealth());
        Assert.Contains("Player die", log.ToString());
    }

    [Fact]
    public void WaveManagerSpawnsEnemiesAsTimeGoesOn()
    {
        Run("frames 110");
        Assert.InRange(Count("Enemy(Clone)"), 1, 2);
    }

    [Fact]
    public void SpawnerPutsEnemiesOnTheBorderLinesAndMakesThePickedOneElite()
    {
        var enemies = SpawnTwenty(1);
        // Each spawn lies on the border of the 18 by 10 rectangle: |y| is 5 with |x| at most 9, or
        // |x| is 9 with |y| at most 5.
        Assert.All(enemies.Select(e => e.transform.position), p => Assert.True(
            MathF.Abs(MathF.Abs(p.y) - 5) < 1e-4f && MathF.Abs(p.x) <= 9 || MathF.Abs(MathF.Abs(p.x) - 9) < 1e-4f && MathF.Abs(p.y) <= 5));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 20).Where(i => enemies[i].transform.localScale == new Vector3(1.5f, 1.5f, 1.5f)));
        // The elite at index 1 has 45 health, 1.5 times the standard 30, matching its 1.5 scale.
        Assert.Equal(45, enemies[1].GetComponent<Health>().GetMaxHealth());
    }

    [Fact]
    public void AWaveWithSeveralElitesSpawnsThemAll()
    {
        Assert.Equal(2, SpawnTwenty(2).Count(e => e.transform.localScale.x == 1.5f));
    }

    [Fact]
    public void KillingAnEliteDropsAnArtifact()
    {
        var elite = StandingEnemy(3, 0);
        elite.GetComponent<Enemy>().SetElite();
        // 30 damage is short of the elite's 45; the further 15 makes exactly 45 and kills it.
        elite.GetComponent<Health>().TakeDamage(30);
        Run("frames 1");
        Assert.Equal(1, Count("Enemy(Clone)"));
        elite.GetComponent<Health>().TakeDamage(15);
        Run("frames 1");
        Assert.Equal(0, Count("Enemy(Clone)"));
        // A new artifact raises the count by one and a level on the bullet raises its level by
        // one, so this sum of 3 holds whichever drop occurs.
        Assert.Equal(3, Inventory.GetArtifacts().Count + (int)Field(Inventory.GetLeft(), "_level"));
    }

    [Fact]
    public void AnEliteDropOfAnOwnedArtifactLevelsItUp()
    {
        // All six artifacts become owned, so the drop can only add a level, giving a level total
        // of 7 across six artifacts.
        foreach (var asset in Inventory.GetAllArtifacts().Where(a => !Inventory.GetArtifacts().ContainsKey(a)))
        {
            Inventory.AddArtifact(asset);
        }
        var elite = StandingEnemy(3, 0);
        elite.GetComponent<Enemy>().SetElite();
        elite.GetComponent<Health>().TakeDamage(45);
        // No frame runs between the killing damage and these checks.
        Assert.Equal(6, Inventory.GetArtifacts().Count);
        Assert.Equal(7, Inventory.GetArtifacts().Values.Sum(a => (int)Field(a, "_level")));
    }

    [Fact]
    public void AWaveEndClearsEnemiesSpeedsUpSpawnsAndOpensTheInventory()
    {
        var timer = Object("Timer").GetComponent<TextMeshProUGUI>();
        var waves = Object("UI").GetComponent<WaveManager>();
        Assert.Equal("0:59", timer.text);
        // After 2990 frames the wave is still running; the 20 frames after that carry it past its
        // end.
        Run("frames 2990");
        Assert.NotEqual(0, Count("Enemy(Clone)"));
        Run("frames 20");
        Assert.Equal(0, Count("Enemy(Clone)"));
        Assert.Equal((2, 0.5f), ((int)Field(waves, "_currentWave"), (float)Field(waves, "_spawnRate")));
        Assert.Equal("1:0", timer.text);
        Assert.True(Object("InventoryPanel").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void InventoryScreenPausesAndKeepsAtMostTwoActiveArtifacts()
    {
        var dash = Resources.Load<ArtifactObject>("DashArtifact");
        Inventory.AddArtifact(dash);
        Inventory.AddArtifact(Resources.Load<ArtifactObject>("ShieldArtifact"));
        Run("key I", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Assert.False(Object("HealthBar").activeSelf);
        Assert.Equal(new[] { "Icon_Bullet", "Icon_Dash", "Icon_Shield" }, Children("OwnedGrid"));
        // The bullet and dash fill both active places, so the shield click changes nothing.
        Run("button Icon_Dash", "button Icon_Shield");
        Assert.Equal(new[] { "ActiveIcon_Bullet", "ActiveIcon_Dash" }, Children("ActiveGrid"));
        Assert.Equal(2, Inventory.ActiveCount());
        // With the bullet removed, the dash moves to the left slot, and with the time scale at 0
        // the move input does not move the player.
        Run("button ActiveIcon_Bullet", "move 1 0", "frames 5");
        Assert.Equal(new[] { "ActiveIcon_Dash" }, Children("ActiveGrid"));
        Assert.Same(Inventory.GetArtifacts()[dash], Inventory.GetLeft());
        Assert.Equal(Vector3.zero, Player.transform.position);
        Run("key Escape", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Object("InventoryPanel").activeSelf);
        Assert.True(Object("HealthBar").activeSelf);
    }

    [Fact]
    public void HealthBarsMirrorHealthAndTemporaryHealth()
    {
        PlayerHealth.TakeDamage(10);
        PlayerHealth.SetTemporaryHealth(20);
        Run("frames 1");
        var health = Object("HealthBar").GetComponent<Slider>();
        var temporary = Object("TemporaryHealthBar").GetComponent<Slider>();
        Assert.Equal((90f, 100f, 20f, 100f), (health.value, health.maxValue, temporary.value, temporary.maxValue));
    }

    [Fact]
    public void SlotsShowCooldownAndAnEmptySlotStaysHiddenUntilShow()
    {
        Run("mouse 5 0", "click 0", "frames 5");
        var left = Object("LeftSlot").GetComponent<Image>();
        var right = Object("RightSlot");
        Assert.Equal("BulletArtifact", left.sprite.name);
        // Five frames after firing, the left slot's image is at 0.84.
        Assert.Equal(0.84f, left.fillAmount, 3);
        Assert.False(right.activeSelf);
        Equip("ShieldArtifact");
        // The shield is equipped, but the right slot stays hidden until the inventory screen is
        // opened and closed again.
        Assert.False(right.activeSelf);
        Run("key I", "frames 1", "key Escape", "frames 1");
        Assert.True(right.activeSelf);
        Assert.Equal("ShieldArtifact", right.GetComponent<Image>().sprite.name);
    }
}
