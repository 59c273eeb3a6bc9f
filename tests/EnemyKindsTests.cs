/*
 * Runs each ordinary enemy kind through the frame loop and checks how it moves, turns, shoots,
 * spawns and reacts while holding the player. Each test builds its enemy with the Enemy,
 * Projectile, Counted and Scenes helpers and sets the public tuning fields. It then steps time
 * with Engine.Step, Frames and Seconds before asserting on velocities, positions, animator flags,
 * played sounds and copies found by their "(Clone)" names. Setting er.follow puts an enemy into
 * its holding state, after which several kinds are expected to stop.
 */
using UnityEngine;
using Xunit;

public class EnemyKindsTests : EnemyHost
{
    [Fact]
    public void LedgeWalkerPatrolsBetweenLedgeAndWall()
    {
        Stage();
        // The platform spans x 27 to 33 with its top at y 3, and the wall spans x 31.3 to 31.7,
        // rising from y 3 to 5. A 1 × 1 walker at y 3.5 rests its bottom on the platform top, and
        // its foot sensors at −0.55 reach just into it.
        Scenes.Block("Ground", 30, 2.5f, 6, 1);
        Scenes.Block("Ground", 31.5f, 4, 0.4f, 2);
        var w = Enemy<Enemy01>(30, 3.5f);
        Body(w);
        w.speed = 2;
        // flipCheck and groundCheck2 sit 0.7 left of centre; groundCheck sits straight below.
        w.flipCheck = Scenes.Sensor<HitChecker>(w.gameObject, -0.7f, 0, 0.2f, 0.5f);
        w.groundCheck = Scenes.Sensor<HitChecker>(w.gameObject, 0, -0.55f, 0.2f, 0.2f);
        w.groundCheck2 = Scenes.Sensor<HitChecker>(w.gameObject, -0.7f, -0.55f, 0.2f, 0.2f);
        w.LR = true;
        // Turns once at the wall (groundCheck2 leaves it, still on the ledge), then at the far end.
        var turns = new System.Collections.Generic.List<float>();
        // Runs 120 steps and records the x at each change of LR. Exactly two changes are expected:
        // one near 30.5 and one near 27.5, about 0.5 short of the platform's left edge at 27. The
        // walker should stay at y 3.5 throughout.
        for (int i = 0; i < 120; i++)
        {
            bool lr = w.LR;
            Engine.Step();
            if (w.LR != lr) turns.Add(w.transform.position.x);
        }
        Assert.Equal(2, turns.Count);
        Assert.InRange(turns[0], 30.2f, 30.8f);
        Assert.InRange(turns[1], 27.3f, 27.8f);
        Assert.Equal(3.5f, w.transform.position.y, 2);
    }

    [Fact]
    public void HeldWalkersStopAndIdle()
    {
        Stage();
        var w = Enemy<Enemy16>(5, 0.5f);
        w.speed = 2;
        // One tiny HitChecker serves as all three sensors, so they report the same contacts; the
        // enemy walks at −speed, −2.
        w.flipCheck = w.groundCheck = w.groundCheck2 = Scenes.Sensor<HitChecker>(w.gameObject, 0, 0, 0.1f, 0.1f);
        Engine.Frames(3);
        Assert.Equal(-2, w.rb.velocity.x);
        // Setting er.follow stops it in one step and marks er.grabbed.
        w.er.follow = true;
        Engine.Step();
        Assert.Equal(0, w.rb.velocity.x);
        Assert.True(w.er.grabbed);
    }

    [Fact]
    public void SeeingWalkerStartsOnSightTurnsAtWallsAndGrabs()
    {
        PlayerCtrl pc = Stage();
        // The walker stays still until the player is moved to 17.5, then walks at −2 toward the
        // wall spanning 10.8 to 11.2.
        Enemy4 w = Scenes.Walker(15, 0.8f);
        Scenes.Block("Ground", 11, 1, 0.4f, 2);
        Engine.Frames(5);
        Assert.Equal(0, w.rb.velocity.x);
        pc.transform.position = new Vector3(17.5f, 0.8f);
        Engine.Frames(5);
        Assert.Equal(-2, w.rb.velocity.x);
        Engine.Seconds(1.6f, 0.01f); // frames shorter than the physics step: still one turn
        Assert.True(w.LR);
        // One more short frame must not turn it back.
        Engine.Step(0.01f);
        Assert.True(w.LR);
        // 2.5 s later it is following and has grabbed, with velocity 0.
        Engine.Seconds(2.5f);
        Assert.True(w.er.follow && w.er.grabbed);
        Assert.Equal(0, w.rb.velocity.x);
    }

    [Fact]
    public void ChargerAttacksJumpsBouncesAndStopsWhenHolding()
    {
        Stage();
        var e = Enemy<Enemy10>(5, 0.5f);
        Body(e);
        e.speed = 1;
        e.jumppower = 8;
        e.whatIsGround = Scenes.Mask("Ground");
        e.checkRadius = 0.1f;
        e.groundCheck = Scenes.Make("Foot", 5, 0, e.transform).transform;
        e.coll = Scenes.Sensor<EnemyCollision>(e.gameObject, -0.6f, 0.2f, 0.2f, 0.3f);
        // The wide 12 × 2 check sensor is expected to take in the player, so the charger attacks
        // from the first frames at −speed, −1.
        e.check = Scenes.Sensor<EnemyCheck>(e.gameObject, 0, 0, 12, 2);
        Engine.Frames(3);
        Assert.True(e.attack1 && e.idou && e.anim.GetBool("attack1"));
        Assert.Equal(-1, e.rb.velocity.x);
        // Attack2 bounces it at −jumppower, −8; forty frames later it is back in attack1 with the
        // bound flag on.
        e.SendMessage("Attack2");
        Engine.Frames(3);
        Assert.True(e.bound && e.attack2);
        Assert.Equal(-8, e.rb.velocity.x);
        Engine.Frames(40);
        Assert.True(e.anim.GetBool("bound") && e.attack1);

        // Holding clears both attacks and the check's PCheck, and stops it.
        e.er.follow = true;
        Engine.Step();
        Assert.False(e.attack1 || e.attack2 || e.check.PCheck);
        Assert.Equal(0, e.rb.velocity.x);

        // With frames shorter than the physics step, a wall still turns a walking one once.
        var turner = Enemy<Enemy10>(15, 0.5f);
        Body(turner);
        turner.speed = 1;
        // groundCheck is the enemy's own transform. The wall's right edge at 13.7 is 0.6 from the
        // collision sensor's left edge at 14.3, so at speed 1 it is reached in about 0.6 s of the
        // 1 s run.
        turner.groundCheck = turner.transform;
        turner.coll = Scenes.Sensor<EnemyCollision>(turner.gameObject, -0.6f, 0.2f, 0.2f, 0.3f);
        turner.check = Scenes.Sensor<EnemyCheck>(turner.gameObject, 0, 0, 1, 1);
        Scenes.Block("Ground", 13.5f, 1, 0.4f, 2);
        Engine.Seconds(1f, 0.01f);
        Assert.True(turner.LR);
        Engine.Step(0.01f);
        Assert.True(turner.LR);
    }

    [Fact]
    public void SpitterFacesAndShootsBallsThatBurstOnThePlayer()
    {
        Stage();
        var e = Enemy<Enemy7>(5);
        e.pos1 = 10;
        var ball = Projectile<Enemy7Ball>("ball");
        ball.cc = ball.GetComponent<CircleCollider2D>();
        ball.speed = 5;
        e.ball = ball.gameObject;
        Engine.Step();
        Assert.True(e.anim.GetBool("attack"));
        Assert.Equal(1, e.transform.localScale.x);
        // Attack1 plays attackSE and fires one ball copy, which moves at (−speed, 0) = (−5, 0).
        e.SendMessage("Attack1");
        Assert.Contains("attackSE", Played());
        GameObject shot = GameObject.Find("ball(Clone)");
        Engine.Frames(2);
        Assert.Equal(new Vector2(-5, 0), shot.GetComponent<Rigidbody2D>().velocity);
        // After 0.9 s the ball has set its des flag. OnBallDestroy stops it and leaves a phit1
        // copy, and 0.1 s later the ball is gone.
        Engine.Seconds(0.9f);
        Assert.True(shot.GetComponent<Animator>().GetBool("des"));
        shot.SendMessage("OnBallDestroy");
        Assert.Equal(Vector2.zero, shot.GetComponent<Rigidbody2D>().velocity);
        Assert.NotNull(GameObject.Find("phit1(Clone)"));
        Engine.Seconds(0.1f);
        Assert.True(shot == null);

        // With upSpeed 20, a second ball lasts past 1.9 s and is gone by 2.1 s.
        ball.upSpeed = 20;
        e.SendMessage("Attack1");
        shot = GameObject.Find("ball(Clone)");
        Engine.Seconds(1.9f);
        Assert.True(shot != null);
        Engine.Seconds(0.2f);
        Assert.True(shot == null);
        // Player health 0 turns the attack flag off.
        PlayerHealth.health = 0;
        Engine.Step();
        Assert.False(e.anim.GetBool("attack"));
    }

    [Fact]
    public void FlyingEyeBouncesInItsBoxAndFiresAimedShots()
    {
        Stage();
        var e = Enemy<Enemy11>(3, 3);
        // The eye has different speeds each way: right 4, left 2, up 4, down 2. Over 150 frames,
        // Sweep is expected to report a range of about 2 to 4.
        e.speedXR = 4; e.speedXL = 2; e.speedYU = 4; e.speedYD = 2;
        e.targetTime = 0.5f;
        var tama = Projectile<Enemy11Tama>("tama");
        tama.speed = 5;
        tama.bakuha = Counted("bakuha");
        e.tama = tama.gameObject;
        var (min, max) = Sweep(e.transform, 150);
        Assert.InRange(min, 1.9f, 2.1f);
        Assert.InRange(max, 3.9f, 4.1f);
        Assert.InRange(Tally.made, 4, 6); // every shot aimed at the player bursts on it
        e.er.follow = true;
        Engine.Step();
        Assert.True(e.er.grabbed);
    }

    [Fact]
    public void SpitsLeftOrRightByFacing()
    {
        Stage();
        var e = Enemy<Enemy12>(5);
        e.pos1 = 10;
        // Facing left, Enemy12 fires the tamaL prefab at Xspeed −10; within 30 frames that shot
        // has made one counted bakuha copy.
        var tama = Projectile<Enemy12Tama>("tamaL");
        tama.Xspeed = -10;
        tama.bakuha = Counted("bakuha");
        e.tamaL = tama.gameObject;
        e.leftWard = true;
        Engine.Step();
        Assert.True(e.anim.GetBool("attack"));
        e.SendMessage("GeroHassya");
        Engine.Frames(30);
        Assert.Equal(1, Tally.made);
        // Facing right, the same message is expected to make a tamaR copy.
        e.leftWard = false;
        e.SendMessage("GeroHassya");
        Assert.NotNull(GameObject.Find("tamaR(Clone)"));
        e.er.follow = true;
        Engine.Step();
        Assert.False(e.anim.GetBool("attack"));
    }

    [Fact]
    public void BouncingShotsTurnAtWallsAndBurstAfterTheirBounces()
    {
        Stage();
        // At x −5 the shooter faces right: leftWard is false and localScale.x is −1.
        var e = Enemy<Enemy13>(-5);
        Engine.Step();
        Assert.False(e.leftWard);
        Assert.Equal(-1, e.transform.localScale.x);
        e.SendMessage("GeroHassya");
        Assert.Contains("attackSE", Played());

        // The bouncing shot prefab gets gravity 1, four sensor children 0.25 from its centre, and
        // a destroycount of 3.
        var tama = Projectile<Enemy13Tama>("bouncer");
        tama.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
        Body(tama, 1);
        tama.startSpeed = 3; tama.speed = 3; tama.jumppower = 5; tama.destroycount = 3;
        tama.whatIsGround = Scenes.Mask("Ground");
        tama.checkRadius = 0.1f;
        tama.groundCheck = Scenes.Make("G", 0, -0.25f, tama.transform).transform;
        tama.flipCheckL = Scenes.Make("L", -0.25f, 0, tama.transform).transform;
        tama.flipCheckR = Scenes.Make("R", 0.25f, 0, tama.transform).transform;
        tama.ceilingCheck = Scenes.Make("C", 0, 0.25f, tama.transform).transform;
        tama.bakuha = Counted("bakuha");
        // Copied at (10, 0.5) and moving right at 3, the shot reaches the wall spanning 11.8 to
        // 12.2 once its right sensor at x + 0.25 touches 11.8, near x 11.55. It then comes back at
        // −3.
        Scenes.Block("Ground", 12, 2, 0.4f, 4);
        GameObject shot = Object.Instantiate(tama.gameObject, new Vector3(10, 0.5f), Quaternion.identity);
        var rb = shot.GetComponent<Rigidbody2D>();
        Engine.Frames(60);
        Assert.Equal(-3, rb.velocity.x);
        Assert.True(shot.GetComponent<Enemy13Tama>().boundCount >= 1);
        // Within 5 s it has used up its bounces: it is destroyed and has made one counted bakuha
        // copy.
        Engine.Seconds(5);
        Assert.True(shot == null);
        Assert.Equal(1, Tally.made);
    }

    [Fact]
    public void FlierTurnsBobsAndSpreadsThreeShots()
    {
        Stage();
        var e = Enemy<Enemy14>(0, 3);
        // The flier moves right at speed 1 and turns after flipTime 0.5, staying between y 3 and
        // 4. After targetTime 0.4 it fires one counted tamaR plus tamaRU and tamaRD copies.
        e.speed = 1; e.flipTime = 0.5f; e.targetTime = 0.4f; e.MovingDistance = 1;
        e.tamaR = Counted("tamaR");
        Engine.Step();
        Assert.Equal(1, e.rb.velocity.x);
        Engine.Seconds(0.5f);
        Assert.True(e.leftWard);
        Assert.InRange(e.transform.position.y, 3, 4);
        Assert.Equal(1, Tally.made);
        Assert.NotNull(GameObject.Find("tamaRU(Clone)"));
        Assert.NotNull(GameObject.Find("tamaRD(Clone)"));
        e.SendMessage("OnMedamaFinish1");
        Assert.Contains("kousokuSE", Played());
    }

    [Fact]
    public void KisserFiresFourWaysAndPlaysItsHooks()
    {
        Stage();
        var e = Enemy<Enemy17>(2);
        e.leftWard = true;
        Engine.Step();
        Assert.True(e.anim.GetBool("attack"));
        // Six hooks are sent in order to a leftward Enemy17. Four shot copies are expected, and
        // the played list must hold exactly the four sounds shown, in that order.
        foreach (string shot in new[] { "GeroHassya", "GeroHassya2", "GeroHassya3", "GeroHassya4", "OnKiss2", "OnKissFinish" })
            e.SendMessage(shot);
        foreach (string name in new[] { "tamaL", "tamaLU", "tamaLD", "tamaT" })
            Assert.NotNull(GameObject.Find(name + "(Clone)"));
        Assert.Equal(new[] { "kissSE", "yarare3SE", "kousoku2SE", "yarare3SE" }, Played());
    }

    [Fact]
    public void DripperDropsBallsWhileThePlayerIsNear()
    {
        PlayerCtrl pc = Stage();
        // Ekitai sits at (3, 5) with kyori 8. When the player is moved to x −10, 13 away, it is
        // out of range and attack turns off.
        var e = Add<Ekitai>("Ekitai", 3, 5).Wire();
        e.kyori = 8;
        e.player = pc.transform;
        var ball = Projectile<EkitaiBall>("ball");
        ball.speed = 10;
        ball.effect = Counted("effect");
        e.ball = ball.gameObject;
        Engine.Step();
        Assert.True(e.anim.GetBool("attack"));
        // EkitaiRakka drops one ball at speed 10, which within 30 frames makes one counted effect
        // copy and plays dropSE.
        e.SendMessage("EkitaiRakka");
        Engine.Frames(30);
        Assert.Equal(1, Tally.made);
        Assert.Contains("dropSE", Played());
        pc.transform.position = new Vector3(-10, 0.8f);
        Engine.Step();
        Assert.False(e.anim.GetBool("attack"));
    }

    [Fact]
    public void SpawnerWakesOnShotsAndItsMinionHunts()
    {
        PlayerCtrl pc = Stage();
        var e = Enemy<Enemy15>(5);
        // The spawner has a 3 × 3 area on the Default mask. It wakes only after a player bullet
        // from x 8, flying left at 20, reaches it.
        e.saizu = new Vector2(3, 3);
        e.grab = Scenes.Mask("Default");
        var minion = Projectile<Enemy15Tama>("minion");
        minion.speed = 2;
        minion.bakuha = Counted("bakuha");
        e.enemy = minion.gameObject;
        e.spawnPoint = Scenes.Make("SpawnPoint", 5, 3, e.transform).transform;
        Engine.Step();
        Assert.False(e.isAttack);
        Shot("PlayerBullet", 8, 0.8f, -20);
        Engine.Frames(5);
        Assert.True(e.isAttack && e.anim.GetBool("spawn"));
        // Spawn places a minion copy at the spawn point (5, 3); on the next step the minion is
        // tagged Muteki and has not moved.
        e.SendMessage("Spawn");
        GameObject m = GameObject.Find("minion(Clone)");
        Assert.Equal(new Vector3(5, 3), m.transform.position);
        Engine.Step();
        Assert.Equal("Muteki", m.tag);
        Assert.Equal(new Vector3(5, 3), m.transform.position);
        // Spawn sent to the minion itself turns it into a Boss-tagged hunter. In 0.5 s at speed 2
        // it moves left past 4.5, with localScale.x 1.
        m.SendMessage("Spawn");
        Engine.Seconds(0.5f);
        Assert.Equal("Boss", m.tag);
        Assert.True(m.transform.position.x < 4.5f);
        Assert.Equal(1, m.transform.localScale.x);
        e.SendMessage("AttackEnd");
        Assert.False(e.isAttack);

        // A bullet from 1 left of the minion, flying right at 20, destroys it with one counted
        // bakuha copy.
        Shot("PlayerBullet", m.transform.position.x - 1, m.transform.position.y, 20);
        Engine.Frames(10);
        Assert.True(m == null);
        Assert.Equal(1, Tally.made);
        e.SendMessage("Spawn");
        m = GameObject.Find("minion(Clone)");
        Engine.Step();
        // A fresh minion is removed once player health drops to 0.
        PlayerHealth.health = 0;
        Engine.Step();
        Assert.True(m == null);
    }

    [Fact]
    public void HomingShotIsCappedOnEachAxis()
    {
        PlayerCtrl pc = Stage();
        var rb = Add<Rigidbody2D>("Homing", 10, 10);
        rb.gravityScale = 0;
        // The fields are given by name through Set. Starting from (10, 10), the body is pushed
        // left and down on the first step, and 20 frames later each axis is expected between −3.8
        // and −3.6.
        rb.gameObject.AddComponent<Enemy2>().Set("playerTrans", pc.transform).Set("bulletSpeed", 50f).Set("limitSpeed", 3f);
        Engine.Step();
        Assert.True(rb.velocity.x < 0 && rb.velocity.y < 0);
        Engine.Frames(20);
        Assert.InRange(rb.velocity.x, -3.8f, -3.6f);
        Assert.InRange(rb.velocity.y, -3.8f, -3.6f);
    }

    [Fact]
    public void HovererBobsFacesAndFoldsItsWingWhileHolding()
    {
        PlayerCtrl pc = Stage();
        // After 1.5 s the height follows sin(Time.time) + 3 around its start at y 3, and it faces
        // with localScale.x 1.
        var e = Enemy<Enemy9>(4, 3);
        e.speed = 1;
        e.e9h = Add<Enemy9Hane>("Hane").Wire();
        Engine.Seconds(1.5f);
        Assert.Equal(Mathf.Sin(Time.time) + 3, e.transform.position.y, 3);
        Assert.Equal(1, e.transform.localScale.x);
        // Holding sets e9h.kousoku and its animator flag. OnMushiFinish2 leaves a musiefe2 copy
        // and plays kousoku2SE.
        e.er.follow = true;
        Engine.Step();
        Assert.True(e.e9h.kousoku && e.e9h.anim.GetBool("kousoku"));
        e.SendMessage("OnMushiFinish2");
        Assert.NotNull(GameObject.Find("musiefe2(Clone)"));
        Assert.Contains("kousoku2SE", Played());

        // An Enemy3 at (8, 0.8) is expected to stay exactly there after a step.
        var part = Enemy<Enemy3>(8);
        Engine.Step();
        Assert.Equal(new Vector3(8, 0.8f), part.transform.position);
    }

    [Fact]
    public void SensorsSeeThePlayerAndTouchGround()
    {
        PlayerCtrl pc = Stage();
        // A floating body at (10, 3) carries both sensors as 1 × 1 children. At y 0.4 the
        // collision sensor reports isOnn, and with the player at (10, 0.8) the check sensor
        // reports PCheck. Back at y 3, isOnn clears.
        var body = Add<Rigidbody2D>("Body", 10, 3);
        body.gravityScale = 0;
        var check = Scenes.Sensor<EnemyCheck>(body.gameObject, 0, 0, 1, 1);
        var coll = Scenes.Sensor<EnemyCollision>(body.gameObject, 0, 0, 1, 1);
        Engine.Step();
        Assert.False(check.PCheck || coll.isOnn);
        body.transform.position = new Vector3(10, 0.4f);
        Engine.Frames(2);
        Assert.True(coll.isOnn);
        pc.transform.position = new Vector3(10, 0.8f);
        Engine.Frames(2);
        Assert.True(check.PCheck);
        body.transform.position = new Vector3(10, 3);
        Engine.Frames(2);
        Assert.False(coll.isOnn);
    }
}
