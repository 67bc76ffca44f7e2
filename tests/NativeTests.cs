/*
 * Checks the natives' behavior frame by frame: taking damage, chasing and striking the player,
 * facing a cannibal, giving up and walking home, roaming inside a zone, regaining HP and dying.
 * Each test takes natives[0] from a new island and follows its Animator bools, its NavMeshAgent's
 * speed and destination, its HP slider and the name of the last clip on the audio manager, running
 * Engine.Run in chosen steps so that each check falls between two expected events.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class NativeTests : GameTest
{
    readonly Island island = new Island();
    readonly NativeManager native;
    readonly Animator animator;

    public NativeTests()
    {
        native = island.natives[0];
        animator = native.GetComponent<Animator>();
    }

    /// <summary>
    /// Name of the clip on the audio manager's AudioSource, which is the sound played last.
    /// </summary>
    string played => island.audioManager.GetComponent<AudioSource>().clip.name;

    [Fact]
    public void Chases_the_attacker_and_strikes_a_player_every_5_seconds()
    {
        Player player = island.player;
        // A first frame lets the natives start before they are hit.
        Engine.Run(0.05f);
        player.transform.position = native.transform.position + new Vector3(6, 0, 0);
        // 10 damage takes the native from 100 to 90 HP, and the pain sound is played at once,
        // before any frame runs.
        native.takeDamage(10, player.gameObject);
        Assert.Contains(played, Constants.painSounds);
        Assert.Equal(90, native.HP);

        Engine.Run(0.1f);
        Assert.True(animator.GetBool("IsRunning"));
        Assert.Equal(8, native.GetComponent<NavMeshAgent>().speed);
        Engine.Run(0.5f);
        Assert.True(animator.GetBool("IsAttacking"));
        // 0.6 seconds after the blow the native is attacking but has not struck yet; the first
        // 20-point strike lands by 1.6 seconds.
        Assert.Equal(100, player.HP);
        Engine.Run(1f);
        Assert.Contains(played, Constants.punchSounds);
        Assert.Equal(80, player.HP);
        // 80 HP gives (100 − 80) / 100 = 0.2 on the player's slider.
        Assert.Equal(0.2f, player.HPslider.value, 3);
        Engine.Run(3f);
        Assert.Equal(80, player.HP);
        Engine.Run(2.5f);
        // No strike between 1.6 and 4.6 seconds, then one more by 7.1 seconds: one strike every 5
        // seconds.
        Assert.Equal(60, player.HP);
    }

    [Fact]
    public void Roams_to_a_point_of_its_zone_every_7_to_11_seconds()
    {
        island.terrain.transform.position = new Vector3(0, 2, 0);
        Engine.Run(0.05f);
        NavMeshAgent agent = native.GetComponent<NavMeshAgent>();
        Vector3 first = agent.destination;
        Assert.InRange(first.x, 100, 130);
        Assert.InRange(first.z, 100, 130);
        // The roam target takes the terrain's height of 2.
        Assert.Equal(2, first.y);
        Assert.True(animator.GetBool("IsWalking"));

        // At speed 100 the native reaches its point well before the next pick, so after 6.95
        // seconds it stands on the point and has stopped walking.
        agent.speed = 100;
        Engine.Run(6.9f);
        Assert.Equal(first, native.transform.position);
        Assert.False(animator.GetBool("IsWalking"));
        Engine.Run(4.2f);
        // By 11.15 seconds a new point has been chosen.
        Assert.NotEqual(first, agent.destination);
    }

    [Fact]
    public void Regains_5_HP_every_2_seconds_up_to_maxHP_while_roaming()
    {
        Engine.Run(0.05f);
        native.HP = 98;
        Engine.Run(0.05f);
        // 98 HP plus 5 is clamped to maxHP, 100.
        Assert.Equal(100, native.HP);

        Engine.Run(2.5f);
        native.HP = 25;
        Engine.Run(0.02f);
        // After a tick 25 HP becomes 30, and the slider shows (100 − 30) / 100 = 0.7.
        Assert.Equal(30, native.HP);
        Assert.Equal(0.7f, native.GetComponentInChildren<Slider>().value, 3);
        Engine.Run(1.9f);
        Assert.Equal(30, native.HP);
        Engine.Run(0.2f);
        // No tick in the next 1.9 seconds, then one within 0.2 more: a 2-second period.
        Assert.Equal(35, native.HP);
    }

    [Fact]
    public void Faces_a_cannibal_without_closing_in()
    {
        Engine.Run(0.05f);
        GameObject cannibal = new GameObject("Cannibal") { tag = "Enemy" };
        cannibal.AddComponent<EnemyManager>().enemyType = Constants.EnemyType.Cannibal;
        Vector3 start = native.transform.position;
        cannibal.transform.position = start + new Vector3(5, 0, 0);
        native.takeDamage(10, cannibal);
        Engine.Run(2f);
        Assert.Equal(start, native.transform.position);
        // The cannibal is 5 units along +x, so the native turns to a yaw of 90 degrees without
        // moving.
        Assert.Equal(Quaternion.Euler(0, 90, 0).y, native.transform.rotation.y, 3);
        Assert.False(animator.GetBool("IsRunning"));
    }

    [Fact]
    public void Gives_up_when_the_enemy_is_gone_or_too_far_and_goes_home_to_its_own_zone_at_speed_4()
    {
        // The chaser's attacker stands 150 units away; the returner's stands 45 away and is
        // destroyed after 3 seconds.
        NativeManager chaser = native, returner = island.natives[1];
        Engine.Run(0.05f);
        NavMeshAgent returnerAgent = returner.GetComponent<NavMeshAgent>();
        Vector3 firstRoam = returnerAgent.destination;
        GameObject far = new GameObject("Far"), near = new GameObject("Near");
        far.transform.position = chaser.transform.position + new Vector3(0, 0, 150);
        near.transform.position = returner.transform.position + new Vector3(0, 0, 45);
        chaser.takeDamage(10, far);
        returner.takeDamage(10, near);
        Engine.Run(3f);
        Object.Destroy(near);
        Engine.Run(0.05f);
        Assert.Equal(4, returnerAgent.speed);

        Vector3 from = returner.transform.position;
        Engine.Run(1f);
        float closer = Vector3.Distance(from, returner.ZoneCenter) - Vector3.Distance(returner.transform.position, returner.ZoneCenter);
        // At speed 4 one second brings the returner about 4 units closer to its zone center.
        Assert.InRange(closer, 3.8f, 4.05f);
        Engine.Run(8f);
        Assert.NotEqual(firstRoam, returnerAgent.destination);
        Assert.InRange(returnerAgent.destination.z, 100, 130);
        Assert.False(returner.GetComponent<Animator>().GetBool("IsRunning"));

        // The first native to start heads for its own zone, not the one that started last.
        NavMeshAgent chaserAgent = chaser.GetComponent<NavMeshAgent>();
        // The chaser still runs at 8 about 12 seconds after the blow and has slowed to 4 one
        // second later.
        Assert.Equal(8, chaserAgent.speed);
        Engine.Run(1f);
        Assert.Equal(4, chaserAgent.speed);
        Engine.Run(30f);
        Assert.InRange(chaser.transform.position.x, 100, 130);
        Assert.InRange(chaser.transform.position.z, 100, 130);
    }

    [Fact]
    public void Dies_from_a_blow_at_or_above_its_HP()
    {
        Engine.Run(0.05f);
        native.takeDamage(75, island.player.gameObject);
        // 75 damage leaves 25 HP, shown as 0.75 on the slider, and the native survives.
        Assert.Equal(0.75f, native.GetComponentInChildren<Slider>().value, 3);
        Engine.Run(0.05f);
        Assert.True(native);

        native.takeDamage(25, island.player.gameObject);
        Assert.Contains(played, Constants.deathSounds);
        Engine.Run(0.05f);
        // A blow equal to the remaining 25 HP kills it; the death sound plays at once, and the
        // native tests false only after the next frame.
        Assert.False(native);
    }
}
