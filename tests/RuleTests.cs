/*
 * The rules that the jobs rest on and that need no scene: health, the dash and an artifact's
 * cooldown, through the scripts of src/ on the stand-in's frames.
 */
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
    /// <summary>
    /// xUnit builds a new RuleTests for each test, so the static Loop is cleared before every test;
    /// the assembly attribute keeps tests from sharing that state at once.
    /// </summary>
    public RuleTests() => Loop.Clear();

    [Fact]
    public void TemporaryHealthAbsorbsFirstAndDeathRunsAtZero()
    {
        var deaths = 0;
        var health = new GameObject("Character").AddComponent<Health>();
        // With 30 health and 10 temporary health, the 15 damage empties the temporary pool and
        // takes the other 5 from 30, leaving 25.
        health.Initialize(30, false, () => deaths++);
        health.SetTemporaryHealth(10);
        health.TakeDamage(15);
        Assert.Equal((0f, 25f), (health.GetTemporaryHealth(), health.GetCurrentHealth()));
        // 24 more damage leaves 1 health without a death; the next point reaches 0 and runs the
        // death callback exactly once.
        health.TakeDamage(24);
        Assert.Equal(0, deaths);
        health.TakeDamage(1);
        Assert.Equal(1, deaths);
    }

    [Fact]
    public void InvincibleCharacterTakesNoDamage()
    {
        var health = new GameObject("Character").AddComponent<Health>();
        // The true flag makes the character invincible, and the callback fails the test if death
        // ever runs.
        health.Initialize(30, true, () => Assert.Fail("died"));
        health.TakeDamage(100);
        Assert.Equal(30, health.GetCurrentHealth());
    }

    [Fact]
    public void DashMovesAlongItsDirectionLockedUntilItsDurationEnds()
    {
        var move = new GameObject("Runner").AddComponent<Move>();
        move.SetDashDurationTime(0.1f);
        move.Dash(new Vector2(3, 0), 10);
        move.SetDirection(new Vector2(0, 1));
        // 0.6 after three frames is 0.2 per frame along x; the SetDirection call does not steer
        // the dash while it is locked.
        Loop.Run(3);
        Assert.True(move.Locked());
        Assert.Equal(0.6f, move.transform.position.x, 3);
        // Reaching only 1.0 after eight frames means the dash moved for five of them and then
        // stopped and unlocked.
        Loop.Run(5);
        Assert.False(move.Locked());
        Assert.Equal(1f, move.transform.position.x, 3);
    }

    [Fact]
    public void ArtifactIsReadyAgainOnlyAfterItsCooldown()
    {
        var health = new GameObject("Player").AddComponent<Health>();
        // The chained Set calls give the shield its cooldown, shield amount and duration by field
        // name.
        var shield = new GameObject("Shield").AddComponent<ShieldArtifact>()
            .Set("_cooldownTime", 0.1f).Set("_temporaryHealth", 5f).Set("_shieldDuration", 1f);
        Loop.Run(1);
        shield.Activate();
        // Clearing the first shield shows that the second Activate, still inside the cooldown,
        // adds nothing.
        health.DeleteTemporaryHealth();
        shield.Activate();
        Assert.Equal(0, health.GetTemporaryHealth());
        Loop.Run(2);
        Assert.Equal(0.6f, shield.GetAverageCooldown(), 3);
        // Four more frames end the cooldown, so this Activate gives the 5 temporary health again.
        Loop.Run(4);
        shield.Activate();
        Assert.Equal(5, health.GetTemporaryHealth());
    }
}
