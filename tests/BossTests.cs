/*
 * Drives the first boss, its heart display, its dying blast, its animator-state behaviours and its
 * moving dust waves through the frame loop. It checks their flags, tags, velocities, sounds and
 * spawned copies, which are found by their "(Clone)" names or counted through prefabs made by
 * Counted. Boss builds a Boss1 on a gravity body with sensor children and speeds. Each test sets
 * the static BossHealth.health itself before reading it.
 */
using UnityEngine;
using Xunit;

public class BossTests : EnemyHost
{
    /// <summary>
    /// Builds a gravity-driven Boss1 at x, height 1, ready to act on its first step.
    /// </summary>
    static Boss1 Boss(float x)
    {
        var boss = Enemy<Boss1>(x, 1);
        Body(boss);
        // The 2 × 2 box at height 1 has its bottom at y 0, where the Foot child sits, and its left
        // edge at x − 1, just inside the Front child at x − 1.1.
        boss.GetComponent<BoxCollider2D>().size = new Vector2(2, 2);
        boss.groundCheck = Scenes.Make("Foot", x, 0, boss.transform).transform;
        boss.flipCheck = Scenes.Make("Front", x - 1.1f, 1, boss.transform).transform;
        boss.attackPoint = Scenes.Make("AttackPoint", x, 1, boss.transform);
        boss.checkRadius = 0.1f;
        boss.whatIsGround = Scenes.Mask("Ground");
        boss.speed = 2; boss.jumpPower = 10; boss.Bspeed = 3; boss.BjumpPower = 15; boss.tossinSpeed = 5;
        // Both sides share one counted prefab, so a spawn on either side adds to Tally.made.
        boss.Lkemuri = boss.Rkemuri = Counted("kemuri");
        // Health above zero keeps the boss acting; the inert case sets it to 0.
        BossHealth.health = 10;
        return boss;
    }

    [Fact]
    public void JumpsTwiceLeapsSlamsAndCharges()
    {
        PlayerCtrl pc = Stage();
        Boss1 boss = Boss(8);
        // A ground block at x −3, 4 high, far to the left of the boss at 8.
        Scenes.Block("Ground", -3, 2, 0.4f, 4);
        Engine.Step();
        // The first step starts a jump attack with two jumps counted.
        Assert.True(boss.jumpStart && boss.attack);
        Assert.Equal(2, boss.attackCount);
        Engine.Frames(3);
        // −2 is −speed: the boss moves left.
        Assert.Equal(-2, boss.rb.velocity.x);
        Engine.Seconds(1f);
        Assert.False(boss.jumpStart);
        // After a second, two copies of the counted kemuri prefab are expected.
        Assert.Equal(2, Tally.made);
        Assert.Contains("endSE", Played());
        Assert.NotNull(GameObject.Find("kemuri(Clone)"));
        // Two EndAttack messages, 1.2 s apart, move the boss on to its leap.
        boss.SendMessage("EndAttack");
        Engine.Seconds(1.2f);
        boss.SendMessage("EndAttack");
        // With the player at x 3 and Bspeed raised to 8, the next step starts the leap
        // (BjumpStart).
        pc.transform.position = new Vector3(3, 0.8f);
        boss.Bspeed = 8;
        Engine.Step();
        Assert.True(boss.BjumpStart);
        Engine.Seconds(0.6f);
        // 0.6 s into the leap the humituke flag is on and horizontal velocity is 0.
        Assert.True(boss.anim.GetBool("humituke"));
        Assert.Equal(0, boss.rb.velocity.x);
        Engine.Seconds(1f);
        Assert.NotNull(GameObject.Find("Lkemuriidou(Clone)"));
        // With the player moved to x 10 before the next EndAttack, the charge follows: the boss is
        // tagged Enemy, its attack point is off, and it moves at −tossinSpeed, −5.
        pc.transform.position = new Vector3(10, 0.8f);
        boss.SendMessage("EndAttack");
        Engine.Frames(3);
        Assert.True(boss.tossin);
        Assert.Equal("Enemy", boss.tag);
        Assert.False(boss.attackPoint.activeSelf);
        Assert.Equal(-5, boss.rb.velocity.x);
        // After 1.5 s the charge ends: the tag is back to Boss, leftWard is false and attackCount
        // is 2.
        Engine.Seconds(1.5f);
        Assert.False(boss.tossin);
        Assert.False(boss.leftWard);
        Assert.Equal("Boss", boss.tag);
        Assert.Equal(2, boss.attackCount); // and the cycle starts again
    }

    [Fact]
    public void StandsWhileHoldingAndGoesInertAtNoHealth()
    {
        Stage();
        Boss1 boss = Boss(3);
        // attackCount 3, with the player restrained and er.follow set; three frames later the
        // count is expected at 1, with the boss still and holding.
        boss.attackCount = 3;
        Reference.refe.pr.OnRestraint();
        boss.er.follow = true;
        Engine.Frames(3);
        Assert.Equal(1, boss.attackCount);
        Assert.Equal(0, boss.rb.velocity.x);
        Assert.True(boss.er.grabbed);
        Assert.True(Reference.refe.pr.rcount < 50);

        // TossinKemuri is called directly, and the copy it makes is expected at x 5 while the boss
        // is at 3.
        boss.TossinKemuri();
        Assert.Equal(5, GameObject.Find("kemuri(Clone)").transform.position.x);

        boss.er.follow = false;
        // Releasing the hold and setting health to 0 makes the boss kinematic, with its attack
        // point off, in one step.
        BossHealth.health = 0;
        Engine.Step();
        Assert.True(boss.rb.isKinematic);
        Assert.False(boss.attackPoint.activeSelf);
    }

    [Fact]
    public void BulletsBringTheBossDownInABlastOfExplosions()
    {
        Stage();
        // CameraShake is tagged ScreenShake and given an Animator, whose shake flag is read after
        // the blast.
        var shake = Add<CameraShake>("Shake").Wire();
        shake.tag = "ScreenShake";
        shake.camAnim = shake.gameObject.AddComponent<Animator>();
        // BossCtrl on a trigger box tagged Boss; its explosion prefab is counted and its BGM
        // object starts inactive.
        var boss = Enemy<BossCtrl>(3);
        boss.GetComponent<BoxCollider2D>().isTrigger = true;
        boss.tag = "Boss";
        boss.bakuha1 = Counted("bakuha1");
        boss.BGMfadeout = new GameObject("BGM");
        boss.BGMfadeout.SetActive(false);
        var start = Add<BossHealthStart>("Start");
        // BossHealthStart resets the shared health from 9 to its startHealth of 2 on the first
        // step.
        start.startHealth = 2;
        BossHealth.health = 9;
        Engine.Step();
        Assert.Equal(2, BossHealth.health);
        // Each bullet starts at x 1 and moves right at 20, so it reaches the boss at 3 within six
        // frames; the first takes health from 2 to 1.
        Shot("PlayerBullet", 1, 0.8f, 20);
        Engine.Frames(6);
        Assert.Equal(1, BossHealth.health);
        Shot("PlayerBullet", 1, 0.8f, 20);
        Engine.Frames(6);
        // After the second hit the boss is tagged Dead and tinted half-transparent red; after the
        // third, health reads 0.
        Assert.Equal("Dead", boss.tag);
        Assert.Equal(new Color(1, 0, 0, 0.5f), boss.sr.color);
        Shot("PlayerBullet", 1, 0.8f, 20);
        Engine.Frames(6);
        Assert.Equal(0, BossHealth.health);
        // The boss still exists 2 s later and is gone by 2.5 s. By then there are 25 counted
        // explosion copies, 100 has been added to Score.scoreR, a key has been spawned and the BGM
        // object is switched on.
        Engine.Seconds(2f);
        Assert.True(boss != null);
        Engine.Seconds(0.5f);
        Assert.Equal(25, Tally.made);
        Assert.True(boss == null);
        Assert.True(shake.camAnim.GetBool("shake"));
        Assert.Equal(100, Score.scoreR);
        Assert.Contains("bakuhaSE", Played());
        Assert.NotNull(GameObject.Find("key(Clone)"));
        Assert.True(boss.BGMfadeout.activeSelf);
    }

    [Fact]
    public void BossHeartsClampAndShow()
    {
        var hearts = Add<BossHealth>("BossHUD");
        hearts.numOfHearts = 2;
        // There are three heart images against numOfHearts 2. With health 1, heart 0 shows full
        // and heart 1 empty, and heart 2, at an index not below numOfHearts, is disabled.
        hearts.hearts = new[] { Add<UnityEngine.UI.Image>("H0"), Add<UnityEngine.UI.Image>("H1"), Add<UnityEngine.UI.Image>("H2") };
        hearts.fullHeart = new Sprite { name = "full" };
        hearts.emptyHeart = new Sprite { name = "empty" };
        BossHealth.health = 1;
        Engine.Step();
        Assert.Equal("full", hearts.hearts[0].sprite.name);
        Assert.Equal("empty", hearts.hearts[1].sprite.name);
        Assert.False(hearts.hearts[2].enabled);
        // Health 5, above numOfHearts, is clamped to 2 on the next step.
        BossHealth.health = 5;
        Engine.Step();
        Assert.Equal(2, BossHealth.health);
    }

    [Fact]
    public void StateBehavioursRunTowardThePlayerAndEndTheJump()
    {
        Stage();
        Boss1 boss = Boss(5);
        boss.rb.gravityScale = 0;
        Engine.Step();
        // BossRun is driven by hand through its state callbacks. Gravity is off, so only the run
        // moves the boss.
        var run = new BossRun { speed = 2, attackRange = 2 };
        var info = new AnimatorStateInfo("run", 0);
        run.OnStateEnter(boss.anim, info, 0);
        run.OnStateUpdate(boss.anim, info, 0);
        // One update moves the boss from 5 by speed × 0.02 = 0.04, to 4.96.
        Assert.Equal(5 - 2 * 0.02f, boss.transform.position.x, 3);
        Assert.False(boss.anim.GetBool("attack"));
        // Moved to x 1.5, the boss is within attackRange of the player, so the update sets attack;
        // OnStateExit clears it.
        boss.transform.position = new Vector3(1.5f, 1);
        run.OnStateUpdate(boss.anim, info, 0);
        Assert.True(boss.anim.GetBool("attack"));
        run.OnStateExit(boss.anim, info, 0);
        Assert.False(boss.anim.GetBool("attack"));
        Assert.Equal(0, boss.transform.eulerAngles.y, 1);
        // From x −1.5, two updates turn the boss to a y rotation of 180.
        boss.transform.position = new Vector3(-1.5f, 1);
        run.OnStateUpdate(boss.anim, info, 0);
        run.OnStateUpdate(boss.anim, info, 0);
        Assert.Equal(180, boss.transform.eulerAngles.y, 1);

        // Boss1Attack sets end only once IsGround is true, and OnStateExit clears it.
        var attack = new Boss1Attack { jumpUp = true };
        attack.OnStateUpdate(boss.anim, info, 0);
        Assert.False(boss.anim.GetBool("end"));
        attack.IsGround = true;
        attack.OnStateUpdate(boss.anim, info, 0);
        Assert.True(boss.anim.GetBool("end"));
        attack.OnStateExit(boss.anim, info, 0);
        Assert.False(boss.anim.GetBool("end"));
    }

    [Fact]
    public void DustWavesSlideShootAndVanish()
    {
        Stage();
        BossHealth.health = 5;
        // A KemuriIdou wave at (0, 3) moves left at 4 and has a counted tamaL prefab.
        var wave = Enemy<KemuriIdou>(0, 3);
        wave.speed = 4;
        wave.leftWard = true;
        wave.checkRadius = 0.1f;
        wave.whatIsGround = Scenes.Mask("Ground");
        wave.tamaL = Counted("tamaL");
        var dust = Add<Tutibokori>("Tutibokori");
        Engine.Frames(2);
        Assert.Equal(-4, wave.GetComponent<Rigidbody2D>().velocity.x);
        // Two TutibokoriLR calls, one before and one after isFlipL is set, make one counted copy
        // between them. After a third call, the wave is destroyed a step later.
        wave.TutibokoriLR();
        wave.isFlipL = true;
        wave.TutibokoriLR();
        Assert.Equal(1, Tally.made);
        wave.TutibokoriLR();
        Engine.Step();
        Assert.True(wave == null);

        // A second wave moves left at 4, covering 1.6 in 0.4 s. It meets a ground block at x −2,
        // spanning −2.2 to −1.8, with its left attack point 0.6 ahead, and is destroyed within
        // that time.
        var wall = Enemy<KemuriIdou>(0, 3);
        wall.speed = 4;
        wall.checkRadius = 0.1f;
        wall.whatIsGround = Scenes.Mask("Ground");
        wall.leftWard = true;
        wall.attackPointL = Scenes.Make("L", -0.6f, 3, wall.transform).transform;
        Scenes.Block("Ground", -2, 3, 0.4f, 2);
        Engine.Seconds(0.4f);
        Assert.True(wall == null);
        Assert.True(dust != null);
        // Tutibokori outlived both waves; health 0 destroys it in one step.
        BossHealth.health = 0;
        Engine.Step();
        Assert.True(dust == null);
    }
}
