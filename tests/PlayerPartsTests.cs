/*
 * Tests player parts beyond the main controller: PlayerCtrl1, DoubleJump, melee and shot scripts,
 * the heart display, the PRestraint escape gauge, Player save files and PGrab. Most tests start
 * from Stage, which returns the player's PlayerCtrl and fills Reference.refe with its health and
 * restraint parts. OtherController swaps that controller for a PlayerCtrl1 that reuses its ground
 * check, layer, foot steps and fire point. Tests step time and assert on velocities, tags, health
 * and the active scene.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerPartsTests : PlayerHost
{
    static PlayerCtrl1 OtherController()
    {
        PlayerCtrl pc = Stage();
        GameObject go = pc.gameObject;
        // The old controller is destroyed here, but its fields are still read below to copy its
        // settings onto the new one.
        Object.Destroy(pc);
        var p1 = go.AddComponent<PlayerCtrl1>();
        p1.speed = 5;
        p1.jumpPower = 15;
        p1.groundCheck = pc.groundCheck;
        p1.checkRadius = 0.1f;
        p1.rLayer = pc.rLayer;
        p1.footSteps = pc.footSteps;
        p1.firePoint = p1.firePoint2 = p1.firePoint3 = pc.firePoint;
        // Each public GameObject field gets the prefab of the same name, so spawned effects can be
        // found by clone name, such as slash2(Clone).
        foreach (var f in typeof(PlayerCtrl1).GetFields().Where(f => f.FieldType == typeof(GameObject)))
            f.SetValue(p1, Scenes.Prefab(f.Name));
        Engine.Step();
        return p1;
    }

    [Fact]
    public void OtherControllerJumpsHopsAndDashes()
    {
        PlayerCtrl1 p1 = OtherController();
        var rb = p1.GetComponent<Rigidbody2D>();
        GManager.instance.doubleJump = GManager.instance.dush = true;
        // Holding z sets vy to jumpPower 15. Releasing after three more frames halves vy after one
        // more step of gravity, giving (rising − 9.81 × 4 × 0.02) × 0.5. With doubleJump on, space
        // then jumps again at 15.
        Engine.Hold("z");
        Engine.Step();
        Assert.Equal(15, rb.velocity.y);
        Engine.Frames(3);
        float rising = rb.velocity.y;
        Engine.Hold();
        Engine.Step();
        Assert.Equal((rising - 9.81f * 4 * 0.02f) * 0.5f, rb.velocity.y, 3);
        Engine.Hold("space");
        Engine.Step();
        Assert.Equal(15, rb.velocity.y);
        Engine.Hold();
        Engine.Frames(60);

        // c dashes, which sets the tag to Muteki and vx to 10. DushMutekiStop and DushStop restore
        // the Player tag and stop horizontal motion.
        Press("c");
        Assert.Equal("Muteki", p1.tag);
        Assert.Equal(10, rb.velocity.x);
        p1.DushMutekiStop();
        p1.DushStop();
        Engine.Step();
        Assert.Equal("Player", p1.tag);
        Assert.Equal(0, rb.velocity.x);
    }

    [Fact]
    public void OtherControllerAttacksTakesDamageAndDies()
    {
        PlayerCtrl1 p1 = OtherController();
        GManager.instance.taiku = true;
        // With taiku on, holding up for 40 frames and then adding x starts syouryuAttack and
        // spawns slash2. A plain x later sets the Gattack animator flag.
        Engine.Hold("up");
        Engine.Frames(40);
        Engine.Hold("up", "x");
        Engine.Step();
        Assert.True(p1.syouryuAttack);
        Assert.NotNull(GameObject.Find("slash2(Clone)"));
        Engine.Hold();
        Engine.Frames(60);
        Press("x");
        Assert.True(p1.GetComponent<Animator>().GetBool("Gattack"));

        // Touching the Hari block takes health from 4 to 3 and sets the Muteki tag. Two seconds
        // later the player is hit again.
        GameObject hari = Tagged("Hari", p1.transform.position.x, p1.transform.position.y, 1, 1, true);
        Engine.Step();
        Assert.Equal(3, PlayerHealth.health);
        Assert.Equal("Muteki", p1.tag);
        Object.Destroy(hari);
        Engine.Seconds(2f);
        // A bullet on the restrained player takes one point and nothing more.
        Reference.refe.pr.OnRestraint();
        Object.Destroy(Tagged("EnemyBullet", p1.transform.position.x, p1.transform.position.y, 1, 1, true), 0.01f);
        Engine.Step();
        // Health goes 3 → 2 from OnRestraint itself and 2 → 1 from the bullet.
        Assert.Equal(1, PlayerHealth.health);
        Assert.False(p1.isInvincible);
        Reference.refe.pr.OnRelease();
        // With health 1 and invincibility cleared, a single OnDamage sets playerDead within 1.6 s.
        PlayerHealth.health = 1;
        p1.isInvincible = false;
        p1.OnDamage();
        Engine.Seconds(1.6f);
        Assert.True(p1.playerDead);
    }

    [Fact]
    public void OtherControllerIsPushedBackAndStaysDeadInAPit()
    {
        PlayerCtrl1 p1 = OtherController();
        // After one step of holding left, OnDamage with knockBackX 300 gives vx 6. Standing in the
        // Sokusi block at x 2 for 0.5 s leaves the tag Dead, movement off and the sprite alpha at
        // 0.
        p1.knockBackX = p1.knockBackY = 300;
        Tagged("Sokusi", 2, 0.8f, 1, 1.6f, true);
        Engine.Hold("left");
        Engine.Step();
        Engine.Hold();
        p1.OnDamage();
        Assert.Equal(6, p1.GetComponent<Rigidbody2D>().velocity.x, 3);
        Engine.Seconds(0.5f);
        Assert.Equal("Dead", p1.tag);
        Assert.False(p1.canMove);
        Assert.Equal(0, p1.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void DoubleJumpJumpsTwiceAndHalvesOnRelease()
    {
        // The jumper rests on a Yuka-tagged block and is parented to it within 3 frames. Up gives
        // vy 20, and release halves it after one step of 9.81 × 0.02 and unparents it. Two more up
        // presses leave vy below 10, and holding right gives vx 5.
        var jumper = Add<Rigidbody2D>("Jumper", 0, 0.5f);
        jumper.gameObject.AddComponent<BoxCollider2D>();
        jumper.gameObject.AddComponent<Animator>();
        jumper.gameObject.AddComponent<DoubleJump>();
        GameObject yuka = Scenes.Block("Ground", 0, -0.5f, 10, 1).gameObject;
        yuka.tag = "Yuka";
        Engine.Frames(3);
        Assert.Same(yuka.transform, jumper.transform.parent);
        Engine.Hold("up");
        Engine.Step();
        Assert.Equal(20, jumper.velocity.y);
        Engine.Hold();
        Engine.Step();
        Assert.Equal((20 - 9.81f * 0.02f) * 0.5f, jumper.velocity.y, 3);
        Assert.Null(jumper.transform.parent);
        Press("up");
        Press("up");
        Assert.True(jumper.velocity.y < 10);
        Engine.Hold("right");
        Engine.Frames(2);
        Assert.Equal(5, jumper.velocity.x);
    }

    [Fact]
    public void MeleeHitsEnemiesInRangeThenWaits()
    {
        var attack = Add<PlayerAttack1>("Player");
        attack.attackPos = attack.transform;
        attack.attackRange = 1;
        attack.damage = 2;
        attack.startTimeBtwAttack = 0.5f;
        attack.whatIsEnemies = Scenes.Mask("Enemy");
        EnemyCtrl Enemy(float x)
        {
            var e = Add<EnemyCtrl>("Enemy", x);
            e.gameObject.layer = LayerMask.NameToLayer("Enemy");
            e.gameObject.AddComponent<BoxCollider2D>();
            e.gameObject.AddComponent<SpriteRenderer>();
            e.hit1 = Scenes.Prefab("hit1");
            return e;
        }
        // Only the enemy at x 1 is within attackRange 1. The second x comes inside
        // startTimeBtwAttack 0.5 and is ignored, so near drops 5 → 3 and far stays at 5. After 0.5
        // s another x takes near to 1.
        EnemyCtrl near = Enemy(1), far = Enemy(3);
        Engine.Step();
        Press("x");
        Press("x");
        Assert.Equal(3, near.hp);
        Assert.Equal(5, far.hp);
        Engine.Seconds(0.5f);
        Press("x");
        Assert.Equal(1, near.hp);
    }

    [Fact]
    public void ShotsFlyFollowAndVanish()
    {
        Scenes.Manager();
        var bullet = Add<PBullet>("Bullet");
        bullet.gameObject.AddComponent<Rigidbody2D>();
        bullet.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        bullet.xSpeed = 10;
        bullet.hitSE = new AudioClip("hitSE");
        // The copy at y 20 misses the enemy block. The original hits it within 20 frames, plays
        // hitSE once and is destroyed, and the copy is gone 1.8 s later.
        var lone = Object.Instantiate(bullet.gameObject, new Vector3(0, 20), Quaternion.identity);
        Scenes.Block("Enemy", 3, 0, 1, 1).gameObject.tag = "Enemy";
        Engine.Frames(20);
        Assert.True(bullet == null);
        Assert.Equal(new[] { "hitSE" }, Played());
        Assert.True(lone != null);
        Engine.Seconds(1.8f);
        Assert.True(lone == null);

        GameObject fire = Scenes.Make("FirePoint", 1, 1);
        var slash = Add<PSlash>("Slash", 2, 1);
        Engine.Step();
        // The slash starts one unit right of FirePoint and keeps that offset, so moving FirePoint
        // to x 5 puts it at 6. It is gone four frames later.
        fire.transform.position = new Vector3(5, 1);
        Engine.Step();
        Assert.Equal(6, slash.transform.position.x);
        Engine.Frames(4);
        Assert.True(slash == null);
    }

    [Fact]
    public void LongSlashDuringTheRisingAttack()
    {
        PlayerCtrl pc = Stage();
        // With syouryuAttack set, PSlash2 still exists at 0.3 s and is gone by 0.5 s.
        pc.syouryuAttack = true;
        var slash = Add<PSlash2>("Slash2", 2, 1);
        Engine.Seconds(0.3f);
        Assert.True(slash != null);
        Engine.Seconds(0.2f);
        Assert.True(slash == null);
    }

    [Fact]
    public void HeartsShowHealthWithinLives()
    {
        Stage();
        PlayerHealth hud = Reference.refe.health;
        // Stage leaves health at 4 with all icons off. Health 2 shows two full and two empty
        // hearts with four enabled, and 9 is cut to 4. In StageSelect a new player takes LP 6 as
        // its health within two frames.
        Assert.Equal(4, PlayerHealth.health);
        Assert.All(hud.icons, i => Assert.False(i.enabled));
        PlayerHealth.health = 2;
        Engine.Step();
        Assert.Equal(new[] { "fullHeart", "fullHeart", "emptyHeart", "emptyHeart" }, hud.hearts.Take(4).Select(h => h.sprite.name));
        Assert.Equal(4, hud.hearts.Count(h => h.enabled));
        PlayerHealth.health = 9;
        Engine.Step();
        Assert.Equal(4, PlayerHealth.health);

        Engine.Open("StageSelect");
        Scenes.Player(0, 0, Scenes.Fader());
        GManager.instance.LP = 6;
        PlayerHealth.health = 1;
        Engine.Frames(2);
        Assert.Equal(6, PlayerHealth.health);
    }

    [Fact]
    public void KeyPressesFillTheGaugeAndFreeThePlayer()
    {
        PlayerCtrl pc = Stage();
        PRestraint pr = Reference.refe.pr;
        // OnRestraint sets the Hosyoku tag and the Muteki layer, hides sr and takes one health (4
        // → 3). It also sets the camera's zoomin flag, and the next step shows the gauge half
        // full. A second call while restrained takes no more health.
        pr.OnRestraint();
        Assert.Equal("Hosyoku", pc.tag);
        Assert.Equal(LayerMask.NameToLayer("Muteki"), pc.gameObject.layer);
        Assert.False(pr.sr.enabled);
        Assert.Equal(3, PlayerHealth.health);
        Assert.True(pr.shake.camAnim.GetBool("zoomin"));
        Engine.Step();
        Assert.True(pr.escapeGauge.activeSelf);
        Assert.Equal(0.5f, pr.eg.slider.value / pr.eg.slider.maxValue);
        pr.OnRestraint();
        Assert.Equal(3, PlayerHealth.health);

        // The mouse press and alternating x and z presses bring rcount to 90, and one more x frees
        // the player and hides the gauge. The player is thrown upward, is Muteki at 0.9 s, and is
        // Player again with the sprite shown by 1.4 s.
        Press("mouse 0");
        Press("x"); Press("z"); Press("x"); Press("z");
        Assert.Equal(90, pr.rcount);
        Press("x");
        Assert.False(pr.restraint);
        Assert.False(pr.escapeGauge.activeSelf);
        Assert.True(pc.GetComponent<Rigidbody2D>().velocity.y > 5);
        Engine.Seconds(0.9f);
        Assert.Equal("Muteki", pc.tag);
        Engine.Seconds(0.5f);
        Assert.Equal("Player", pc.tag);
        Assert.True(pr.sr.enabled);

        // With hujimi at 1 the gauge is not shown, and one x frees the player.
        Restart.hujimi = 1;
        pr.OnRestraint();
        Engine.Step();
        Assert.False(pr.escapeGauge.activeSelf);
        Press("x");
        Assert.False(pr.restraint);
    }

    [Fact]
    public void WithNoHealthTheEscapeFailsAndAKeyRetries()
    {
        PlayerCtrl pc = Stage();
        PRestraint pr = Reference.refe.pr;
        pr.OnRestraint();
        // Health 0 while restrained sets finish and hides the gauge. An x press at once does not
        // reload, but after a second x reloads Stage01 1 and the player is destroyed.
        PlayerHealth.health = 0;
        Engine.Step();
        Assert.True(pr.finish);
        Assert.False(pr.escapeGauge.activeSelf);
        Press("x");
        Engine.Frames(20);
        Assert.True(pc != null);
        Engine.Seconds(1f);
        Press("x");
        Engine.Frames(20);
        Assert.True(pc == null);
        Assert.Equal("Stage01 1", Active);
    }

    [Fact]
    public void ReleaseWithNoHealthKills()
    {
        PlayerCtrl pc = Stage();
        Reference.refe.pr.OnRestraint();
        PlayerHealth.health = 0;
        // OnRelease with no health tags the player Dead straight away.
        Reference.refe.pr.OnRelease();
        Assert.Equal("Dead", pc.tag);
    }

    [Fact]
    public void SavesAndLoadsThePlayer()
    {
        // Saves go to player.fun under persistentDataPath, set here to a new temp folder. Loading
        // before a save logs a not-found error, and a save of level 3 and health 7 loads back. A
        // file holding a List<int> makes LoadPlayer throw SerializationException.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        var player = Add<Player>("Player");
        player.LoadPlayer();
        Assert.Contains(Debug.log, l => l.StartsWith("Error: Save file not found"));
        player.level = 3;
        player.health = 7;
        player.SavePlayer();
        player.level = player.health = 0;
        player.LoadPlayer();
        Assert.Equal((3, 7), (player.level, player.health));

        using (var file = File.Create(Application.persistentDataPath + "/player.fun"))
            new BinaryFormatter().Serialize(file, new System.Collections.Generic.List<int>());
        Assert.Throws<SerializationException>(() => player.LoadPlayer());
    }

    [Fact]
    public void GrabsAPlayerAheadAndThrowsIt()
    {
        var grab = Add<PGrab>("Grabber");
        grab.gameObject.AddComponent<BoxCollider2D>();
        // HoldPoint is a child 1.5 above the grabber. c grabs the player 1.5 ahead, turns its
        // collider into a trigger and lifts it to y 1.5. Flipping the grabber's x scale and
        // pressing c again releases it at (−4, 4), throwForce each way with x following the flip.
        grab.holdPoint = Scenes.Make("HoldPoint", 0, 1.5f, grab.transform).transform;
        grab.throwForce = 4;
        grab.notgrabbed = Scenes.Mask("Ground");
        var other = Add<Rigidbody2D>("Other", 1.5f, 0);
        other.gameObject.tag = "Player";
        other.gravityScale = 0;
        var box = other.gameObject.AddComponent<BoxCollider2D>();
        Engine.Step();
        Press("c");
        Assert.True(grab.grabbed);
        Assert.True(box.isTrigger);
        Assert.Equal(1.5f, other.transform.position.y, 3);
        grab.transform.localScale = new Vector3(-1, 1);
        Press("c");
        Assert.False(grab.grabbed || box.isTrigger);
        Assert.Equal(new Vector2(-4, 4), other.velocity);
    }
}
