/*
 * Builds the arena as its scene file would hold it: the camera, the player, the UI, the prefabs
 * kept out of the scene and the six artifact assets in Resources. Every serialized field that a
 * script reads and does not set itself gets its value here, before the objects wake.
 */
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Serialization;
using UnityEngine.UI;

/// <summary>
/// Build creates every object with its components while it is inactive or kept out as a prefab,
/// fills the serialized fields through Set, and only then activates the player and the UI.
/// </summary>
public static class Arena
{
    /// <summary>Clears the scene and builds the arena.</summary>
    public static void Build()
    {
        Loop.Clear();
        // At z -10 the camera's ScreenPointToRay offsets its own position by the screen point and
        // aims along +z, so mouse (3, 2) picks world (3, 2).
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);

        var enemy = Prefab("Enemy");
        enemy.tag = "Enemy";
        enemy.AddComponent<Health>();
        enemy.AddComponent<Move>();
        enemy.AddComponent<Look>();
        enemy.AddComponent<CircleCollider2D>();
        enemy.AddComponent<Enemy_1>().Set("_health", 30).Set("_speed", 2f).Set("_damage", 10);

        var bullet = Prefab("Bullet");
        bullet.AddComponent<Bullet>();
        bullet.AddComponent<Move>();
        // Setting radius ends the chain with a float, so the collider is looked up again to make
        // it a trigger.
        bullet.AddComponent<CircleCollider2D>().radius = 0.2f;
        bullet.GetComponent<CircleCollider2D>().isTrigger = true;

        var laser = Prefab("Laser");
        // Transforms keep world values, so Target stays where it is made and does not follow the
        // laser as its parent.
        var target = new GameObject("Target");
        target.transform.SetParent(laser.transform);
        laser.AddComponent<Laser>().Set("_targetPoint", target.transform);
        laser.AddComponent<LineRenderer>();
        laser.AddComponent<BoxCollider2D>().isTrigger = true;
        laser.AddComponent<Look>();

        var blowoutCenter = Prefab("BlowoutCenter");
        blowoutCenter.AddComponent<BlowoutCenter>();
        blowoutCenter.AddComponent<CircleCollider2D>().isTrigger = true;

        var sunStrikeCenter = Prefab("SunStrikeCenter");
        sunStrikeCenter.AddComponent<SunStrikeCenter>();

        // Each call registers an asset in Resources under the class name, such as BulletArtifact,
        // and returns the prefab's component so the chain can fill its own fields; the last number
        // is the cooldown in seconds.
        Artifact<BulletArtifact>("Bullet", "Shoots a bullet toward the mouse.", 0.5f)
            .Set("_bulletPrefab", bullet).Set("_bulletSpeed", 10f).Set("_damage", 10);
        Artifact<DashArtifact>("Dash", "Dashes along the last direction of movement.", 2f)
            .Set("_dashDurationTime", 0.2f).Set("_dashVelocity", 20f);
        Artifact<ShieldArtifact>("Shield", "Gives health that absorbs damage for a while.", 5f)
            .Set("_temporaryHealth", 50f).Set("_shieldDuration", 3f);
        Artifact<SunStrikeArtifact>("Sun Strike", "Strikes the ground at the mouse after a moment.", 3f)
            .Set("_sunStrikeCenter", sunStrikeCenter).Set("_sunStrikeSize", 3f).Set("_sunStrikeDuration", 1f).Set("_damage", 30);
        Artifact<LaserArtifact>("Laser", "Burns enemies along a beam toward the mouse.", 5f)
            .Set("_laser", laser).Set("_laserDuration", 2f).Set("_laserLength", 8f).Set("_laserWidth", 0.5f)
            .Set("_laserRotateSpeed", 90f).Set("_damage", 30f);
        // Blowout takes dash fields too, here 0.3 seconds at 15.
        Artifact<BlowoutArtifact>("Blowout", "Blows nearby enemies away.", 4f)
            .Set("_blowoutCenter", blowoutCenter).Set("_blowoutMaxSize", 6f).Set("_blowoutDuration", 0.5f)
            .Set("_dashDurationTime", 0.3f).Set("_dashVelocity", 15f);

        var player = new GameObject("Player") { tag = "Player" };
        player.SetActive(false);
        player.AddComponent<Health>();
        player.AddComponent<Move>();
        player.AddComponent<Inventory>();
        player.AddComponent<CircleCollider2D>();
        var playerScript = player.AddComponent<Player>().Set("_health", 100).Set("_speed", 5f);

        // The UI is held inactive for the same reason and is activated after the player.
        var ui = new GameObject("UI");
        ui.SetActive(false);
        // A RectTransform takes the place of the Transform already there and keeps its position
        // and parent.
        ui.AddComponent<RectTransform>();
        var timer = Element<TextMeshProUGUI>("Timer", ui);
        var healthBar = Element<Slider>("HealthBar", ui);
        var temporaryHealthBar = Element<Slider>("TemporaryHealthBar", ui);
        var left = Element<Image>("LeftSlot", ui);
        var right = Element<Image>("RightSlot", ui);
        // Screen prints the hidden panel as hidden and none of its children.
        var panel = Element<RectTransform>("InventoryPanel", ui).gameObject;
        panel.SetActive(false);
        ui.AddComponent<WaveManager>().Set("_waveDuration", 60f).Set("_spawnRate", 1f).Set("_text", timer);
        // The spawner's four bounds are 5, -5, -9 and 9.
        ui.AddComponent<Spawner>().Set("topLine", 5f).Set("botLine", -5f).Set("leftLine", -9f).Set("rightLine", 9f).Set("enemy", enemy);
        ui.AddComponent<InventoryUI>().Set("_inventoryUI", panel)
            .Set("_gridInventory", Element<RectTransform>("OwnedGrid", panel).gameObject)
            .Set("_gridActive", Element<RectTransform>("ActiveGrid", panel).gameObject);
        ui.AddComponent<HealthUI>().Set("_healthBar", healthBar).Set("_temporaryHealthBar", temporaryHealthBar);
        ui.AddComponent<ActiveArtifactUI>().Set("_left", left).Set("_right", right);

        // This can only be set once the UI's InventoryUI exists, and must come before the player
        // is activated.
        playerScript.Set("_inventoryUIScript", ui.GetComponent<InventoryUI>());
        player.SetActive(true);
        ui.SetActive(true);
    }

    /// <summary>A new object kept out of the scene as a prefab.</summary>
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        Loop.KeepOut(prefab);
        return prefab;
    }

    /// <summary>A UI element under the parent.</summary>
    public static T Element<T>(string name, GameObject parent) where T : Component
    {
        // The component is added while the new object is still an active root, before SetParent
        // puts it under the parent.
        var element = new GameObject(name).AddComponent<T>();
        element.transform.SetParent(parent.transform);
        return element;
    }

    /// <summary>An artifact prefab and its asset in Resources, named after the class.</summary>
    private static T Artifact<T>(string title, string description, float cooldown) where T : Artifact
    {
        // The one class name serves as the prefab's name, the asset's name, the sprite's name and
        // the Resources path; the path has no folder, so only LoadAll with "" lists these assets.
        var name = typeof(T).Name;
        var prefab = Prefab(name);
        var asset = ScriptableObject.CreateInstance<ArtifactObject>().Set("_name", title).Set("_image", new Sprite { name = name })
            .Set("_discription", description).Set("_prefab", prefab);
        ((Object)asset).name = name;
        Resources.Add(name, asset);
        return prefab.AddComponent<T>().Set("_cooldownTime", cooldown);
    }
}
