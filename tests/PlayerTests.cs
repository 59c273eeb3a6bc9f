/*
 * Drives the player controller through a simulated engine. Each test builds a stage with
 * PlayerHost.Stage, holds or presses keys, and advances frames or seconds. It then checks
 * velocity, position, tags, animator flags, spawned bullets, health and played clips. Tagged adds
 * blocks that the player runs into, and the tag on each block picks the reaction. Health, score
 * and GManager flags are global, so tests set them directly to choose a case.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class PlayerHost : HostTest
{
    /// <summary>
    /// Opens the scene, adds the manager and fader, lays a 40-wide ground block under the player at
    /// y 0.8, then runs three frames so the player has settled before the test reads anything.
    /// </summary>
    protected static PlayerCtrl Stage(string scene = "Stage01 1")
    {
        Engine.Open(scene);
        Scenes.Manager();
        SceneFader fader = Scenes.Fader();
        Scenes.Block("Ground", 0, -0.5f, 40, 1);
        PlayerCtrl pc = Scenes.Player(0, 0.8f, fader);
        Engine.Frames(3);
        return pc;
    }

    /// <summary>
    /// The tag is set after the block is built because the player's reaction in these tests is
    /// chosen by the tag it touches.
    /// </summary>
    protected static GameObject Tagged(string tag, float x, float y, float w, float h, bool trigger = false)
    {
        GameObject go = Scenes.Block(tag, x, y, w, h, trigger).gameObject;
        go.tag = tag;
        return go;
    }
}

public class PlayerTests : PlayerHost
{
    [Fact]
    public void WalksFacesJumpsAndLands()
    {
        PlayerCtrl pc = Stage();
        var rb = pc.GetComponent<Rigidbody2D>();
        Engine.Hold("right");
        Engine.Frames(10);
        Assert.Equal(5, rb.velocity.x);
        Assert.InRange(pc.transform.position.x, 0.8f, 1.01f);
        // Footstep emission runs at 35 while walking and drops to 0 once no key is held.
        Assert.Equal(35, pc.footSteps.emission.rateOverTime.constant);
        Engine.Hold("a");
        Engine.Step();
        // Facing is kept in the sign of localScale.x, so -1 means facing left.
        Assert.Equal(-1, pc.transform.localScale.x);
        Engine.Hold();
        Engine.Step();
        Assert.Equal(0, pc.footSteps.emission.rateOverTime.constant);

        Engine.Hold("space");
        Engine.Step();
        Assert.Equal(15, rb.velocity.y);
        Engine.Step();
        float rising = rb.velocity.y;
        Engine.Hold();
        Engine.Step();
        // The expected value takes one step of gravity, 9.81 × 4 × 0.02 = 0.7848, off the previous
        // rising speed and then halves it, which is the cut applied when the jump key is let go.
        Assert.Equal((rising - 9.81f * 4 * 0.02f) * 0.5f, rb.velocity.y, 3);
        Press("z");
        // Before doubleJump is set, pressing z in the air gives no second upward burst of 15.
        Assert.True(rb.velocity.y < 7);
        GManager.instance.doubleJump = true;
        Engine.Hold("w");
        Engine.Step();
        Assert.True(pc.isJump2);
        Assert.Equal(15, rb.velocity.y);
        Engine.Frames(80);
        Assert.False(pc.isJump || pc.isJump2);
        Assert.Equal(0.8f, pc.transform.position.y, 2);

        GManager.instance.gameSpeed = 0.5f;
        Engine.Hold("right");
        Engine.Frames(5);
        // With gameSpeed at 0.5, the held key produces no horizontal speed at all.
        Assert.Equal(0, rb.velocity.x);
    }

    [Fact]
    public void GroundAirAndRisingAttacks()
    {
        PlayerCtrl pc = Stage();
        var anim = pc.GetComponent<Animator>();
        GManager.instance.slash = true;
        Press("x");
        Assert.True(anim.GetBool("Gattack"));
        Engine.Hold("right");
        Engine.Frames(3);
        Assert.Equal(0, pc.transform.position.x, 3);
        pc.SendMessage("GroundAttack2");
        Assert.NotNull(GameObject.Find("gBullet(Clone)"));
        var state = new AttackBehaviour();
        // The attack state keeps Gattack at normalized time 0.3. The 0.4 update is what lets
        // movement resume, shown by x rising afterwards.
        state.OnStateUpdate(anim, new AnimatorStateInfo("Gattack", 0.3f), 0);
        Assert.True(anim.GetBool("Gattack"));
        state.OnStateUpdate(anim, new AnimatorStateInfo("Gattack", 0.4f), 0);
        Engine.Frames(2);
        Assert.True(pc.transform.position.x > 0);
        Engine.Hold();
        Press("s");
        Assert.False(anim.GetBool("Gattack")); // cooldown
        Engine.Frames(15);

        Press("z");
        Press("down");
        Assert.True(pc.airAttack && anim.GetBool("Aattack"));
        pc.SendMessage("AirAttack2");
        Assert.NotNull(GameObject.Find("aBullet(Clone)"));
        pc.SendMessage("AirAttack1End");
        Assert.False(pc.airAttack);
        Engine.Frames(60);

        GManager.instance.taiku = true;
        // The rising attack waits one step before starting, then lifts the player 0.5 and sets an
        // upward speed of 15.
        Engine.Hold("c");
        Engine.Step();
        Assert.False(pc.syouryuAttack);
        float y = pc.transform.position.y;
        Engine.Step();
        Assert.True(pc.syouryuAttack);
        Assert.Equal(y + 0.5f, pc.transform.position.y, 3);
        Assert.Equal(15, pc.GetComponent<Rigidbody2D>().velocity.y);
        Assert.NotNull(GameObject.Find("tBullet(Clone)"));
        pc.SendMessage("SyouryuEnd");
        Assert.False(pc.airAttack);
    }

    [Fact]
    public void SpikesCostHealthAndGiveTwoSecondsOfInvincibility()
    {
        PlayerCtrl pc = Stage();
        Tagged("Hari", 2, 0.8f, 1, 1.6f);
        Engine.Hold("right");
        Engine.Frames(20);
        // Health starts at 4, so one spike hit leaves 3. The Muteki tag and layer last two seconds
        // before the tag returns to Player.
        Assert.Equal(3, PlayerHealth.health);
        Assert.Equal("Muteki", pc.tag);
        Assert.Equal(LayerMask.NameToLayer("Muteki"), pc.gameObject.layer);
        Assert.Contains("damageSE", Played());
        Assert.Contains(Played().Last(), new[] { "yarare1SE", "yarare2SE", "yarare6SE" });
        Engine.Hold();
        Engine.Seconds(2f);
        Assert.Equal("Player", pc.tag);

        // With hujimi at 1, running into the same spikes again costs no health.
        Restart.hujimi = 1;
        Engine.Hold("right");
        Engine.Frames(30);
        Assert.Equal(3, PlayerHealth.health);

        // Facing left, a hit pushes the player right, back from the way it faces.
        Engine.Hold("left");
        Engine.Step();
        Engine.Hold();
        pc.OnDamage();
        Assert.Equal(6, pc.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void NoHealthLostInStage00ButOneWhileRestrained()
    {
        PlayerCtrl pc = Stage("Stage00");
        pc.OnDamage();
        // In Stage00 a hit costs nothing but still starts invincibility. Waiting 2.1 seconds lets
        // it lapse before the restrained hit, which takes 2, after which the tag turns from Muteki
        // to Hosyoku within 0.3 seconds.
        Assert.Equal(4, PlayerHealth.health);
        Assert.True(pc.isInvincible);
        Engine.Seconds(2.1f);
        Reference.refe.pr.OnRestraint();
        pc.OnDamage();
        Assert.Equal(2, PlayerHealth.health);
        Assert.Equal("Muteki", pc.tag);
        Engine.Seconds(0.3f);
        Assert.Equal("Hosyoku", pc.tag);
    }

    [Fact]
    public void SokusiKillsAndTheSceneReloads()
    {
        PlayerCtrl pc = Stage();
        Tagged("Sokusi", 1.5f, 0.8f, 1, 1, true);
        Engine.Hold("right");
        Engine.Frames(10);
        Assert.Equal("Dead", pc.tag);
        Assert.True(pc.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0, pc.GetComponent<SpriteRenderer>().color.a);
        // The dead player object survives 1.4 seconds and is gone by 1.6, when the same scene is
        // active again.
        Engine.Seconds(1.4f);
        Assert.True(pc != null);
        Engine.Seconds(0.2f);
        Assert.True(pc == null);
        Assert.Equal("Stage01 1", Active);

        // Knocked back into the pit by a hit: the hit's reaction gives the dead player nothing back.
        pc = Stage();
        Tagged("Sokusi", -1.5f, 0.8f, 1, 1, true);
        pc.OnDamage();
        Engine.Seconds(0.5f);
        Assert.Equal("Dead", pc.tag);
        Assert.False(pc.canMove);
        Assert.Equal(0, pc.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void LastHealthKillsAndYukaCarries()
    {
        PlayerCtrl pc = Stage();
        GameObject yuka = Tagged("Yuka", 0, 0.1f, 2, 0.2f);
        Engine.Frames(30);
        // Standing on a Yuka block parents the player to it, so moving the block by 1 moves the
        // player by the same 1.
        Assert.Same(yuka.transform, pc.transform.parent);
        yuka.transform.position += new Vector3(1, 0, 0);
        Assert.Equal(1, pc.transform.position.x, 3);
        Engine.Hold("right");
        Engine.Frames(30);
        Assert.Null(pc.transform.parent);

        PlayerHealth.health = 1;
        // At health 1 a hit kills outright and gives the Dead tag.
        pc.OnDamage();
        Assert.Equal("Dead", pc.tag);
    }
}
