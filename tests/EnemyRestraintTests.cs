/*
 * Drives the player-holding enemies through a grab, its timed stages, the finish and the release,
 * and checks the hooks that play sounds. The stage times ktime1 to ktime3 are 0.2, 0.4 and 0.6 s,
 * so each Engine.Seconds(0.2f) advances one stage. During a hold the holder is on the Muteki
 * layer, and it is back on Enemy after release.
 */
using UnityEngine;
using Xunit;

public class EnemyRestraintTests : EnemyHost
{
    /// <summary>
    /// Builds a holder with a 1 × 1.6 grab area on the Player mask.
    /// </summary>
    static EnemyRestraint Holder(float x)
    {
        var er = Enemy<EnemyRestraint>(x);
        er.saizu = new Vector2(1, 1.6f);
        er.grab = Scenes.Mask("Player");
        er.ktime1 = 0.2f;
        er.ktime2 = 0.4f;
        er.ktime3 = 0.6f;
        return er;
    }

    [Fact]
    public void HoldsThePlayerThroughItsStagesUntilReleased()
    {
        PlayerCtrl pc = Stage();
        EnemyRestraint er = Holder(0.5f);
        // The holder at 0.5 grabs on the first step and pulls the player to its x.
        Engine.Step();
        Assert.True(er.follow && Reference.refe.pr.restraint);
        Assert.Equal(0.5f, pc.transform.position.x, 3);
        Assert.Equal(LayerMask.NameToLayer("Muteki"), er.gameObject.layer);
        Assert.True(er.anim.GetBool("kousoku1"));
        Engine.Seconds(0.2f);
        Assert.True(er.anim.GetBool("kousoku2"));
        Engine.Seconds(0.2f);
        Assert.True(er.anim.GetBool("kousoku3"));
        // Reaching kousoku3 at 0.4 s leaves player health at 0; at 0.6 s kt4 is set and kousoku1
        // is cleared.
        Assert.Equal(0, PlayerHealth.health);
        Engine.Seconds(0.2f);
        Assert.True(er.kt4);
        Assert.False(er.anim.GetBool("kousoku1"));
        // OnIdle restarts the hold at stage one, with kousokuTime near zero.
        er.OnIdle();
        Engine.Step();
        Assert.True(er.kt1 && er.anim.GetBool("kousoku1"));
        Assert.Contains("kousoku1SE", Played());
        Assert.True(er.kousokuTime < 0.1f);

        // aboutMissing ends the hold; one step later kousokuTime is back to 0.
        Reference.refe.pr.aboutMissing = true;
        Engine.Step();
        Assert.False(er.follow);
        Assert.Equal(LayerMask.NameToLayer("Enemy"), er.gameObject.layer);
        Engine.Step();
        Assert.Equal(0, er.kousokuTime);
    }

    [Fact]
    public void GrabsOnlyWhenTaggedEnemyAndVoicesFollowTheSetting()
    {
        Stage();
        EnemyRestraint er = Holder(0.5f);
        // While untagged, the holder never grabs. Clearing the played list leaves only the hook
        // sounds to compare.
        er.tag = "Untagged";
        Engine.Frames(2);
        Assert.False(er.follow);
        GManager.instance.GetComponent<AudioSource>().played.Clear();

        er.SendMessage("OnRestraint3");
        er.SendMessage("OnFinish6");
        Assert.Equal(new[] { "kousoku1SE", "yarare3SE", "kousoku2SE" }, Played());
        // With Restart.voice 0, the seven hooks add only the last three sounds listed.
        Restart.voice = 0;
        foreach (string hook in new[] { "OnRestraint2", "OnRestraint11", "OnFinish7", "OnManto1", "OnRestraint", "OnSraimu2", "OnSekika1" })
            er.SendMessage(hook);
        Assert.Equal(new[] { "kousoku1SE", "yarare3SE", "kousoku2SE", "kousoku1SE", "suraimu1SE", "sekika1SE" }, Played());
    }

    [Fact]
    public void ArmCatchesAndHoldsByTouchAndRay()
    {
        PlayerCtrl pc = Stage();
        var arm = Enemy<EnemyRestraintA4>(3);
        arm.pr = Reference.refe.pr;
        arm.rayDist = 3;
        arm.ktime1 = 0.2f;
        arm.ktime2 = 0.4f;
        arm.ktime3 = 0.6f;
        // With queriesStartInColliders off, the arm's ray skips the collider it starts in;
        // localScale.x −1 flips the arm.
        Physics2D.queriesStartInColliders = false;
        arm.transform.localScale = new Vector3(-1, 1);
        Engine.Step();
        Assert.False(arm.grabbed);
        // The arm grabs only once the player is in restraint, then pulls the player to x 3.
        Reference.refe.pr.OnRestraint();
        Engine.Step();
        Assert.True(arm.grabbed);
        Assert.Equal(3, pc.transform.position.x, 3);

        Engine.Frames(2);
        Assert.True(arm.follow);
        Assert.Equal(LayerMask.NameToLayer("Muteki"), arm.gameObject.layer);
        Assert.True(arm.anim.GetBool("kousoku1"));
        Assert.Contains("kousokuSE", Played());
        Engine.Seconds(0.2f);
        // Stage calls are made by hand here, each after 0.2 s.
        arm.OnRestraint();
        Assert.True(arm.anim.GetBool("kousoku2"));
        Engine.Seconds(0.2f);
        arm.OnRestraint2();
        Assert.True(arm.anim.GetBool("kousoku3"));
        Assert.Equal(0, PlayerHealth.health);

        PlayerHealth.health = 2;
        // RCount(100) with health 2 releases the hold. Once the player is moved far off,
        // kousokuTime resets and gravity is 4.
        Reference.refe.pr.RCount(100);
        Engine.Step();
        Assert.False(arm.follow || arm.grabbed);
        Assert.Equal(LayerMask.NameToLayer("Enemy"), arm.gameObject.layer);
        pc.transform.position = new Vector3(10, 0.8f);
        Engine.Step();
        Assert.Equal(0, arm.kousokuTime);
        Assert.Equal(4, arm.rb.gravityScale);

        // A new hold goes through stage two again before the finish.
        Engine.Seconds(0.1f);
        // A new hold at 3.8 reaches stage two without kousoku3, so health stays at 2.
        pc.transform.position = new Vector3(3.8f, 0.8f);
        Engine.Step();
        Assert.True(arm.follow);
        Engine.Seconds(0.2f);
        arm.OnRestraint();
        Assert.True(arm.anim.GetBool("kousoku2") && !arm.anim.GetBool("kousoku3"));
        Assert.Equal(2, PlayerHealth.health);
    }
}
