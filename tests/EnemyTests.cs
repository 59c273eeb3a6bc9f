/*
 * Provides the enemy-building helpers shared by the enemy tests, then checks that enemies lose hp
 * to player bullets, die to spikes and drop items. Enemy makes a 1 × 1 floating body, tagged and
 * layered Enemy, with its script wired. Shot fires a small tagged trigger at a set speed, and
 * Projectile registers a floating shot as an asset. Counted marks a prefab with Tally, and the
 * tests read the result through Tally.made.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class EnemyHost : PlayerHost
{
    // An enemy with a floating body, a 1×1 box, a sprite and an animator, its script wired.
    protected static T Enemy<T>(float x, float y = 0.8f) where T : Component
    {
        var rb = Add<Rigidbody2D>(typeof(T).Name, x, y);
        rb.gravityScale = 0;
        rb.gameObject.tag = "Enemy";
        rb.gameObject.layer = LayerMask.NameToLayer("Enemy");
        rb.gameObject.AddComponent<BoxCollider2D>();
        return rb.gameObject.AddComponent<T>().Wire();
    }

    protected static GameObject Shot(string tag, float x, float y, float vx)
    {
        var rb = Add<Rigidbody2D>(tag, x, y);
        rb.gameObject.tag = tag;
        rb.gravityScale = 0;
        rb.velocity = new Vector2(vx, 0);
        rb.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        rb.GetComponent<BoxCollider2D>().isTrigger = true;
        return rb.gameObject;
    }

    // A prefab of a flying shot: a floating body with a small trigger, its script wired.
    protected static T Projectile<T>(string name) where T : Component
    {
        var rb = Add<Rigidbody2D>(name);
        rb.gravityScale = 0;
        rb.gameObject.AddComponent<CircleCollider2D>().radius = 0.2f;
        rb.GetComponent<CircleCollider2D>().isTrigger = true;
        rb.gameObject.AddComponent<Animator>();
        var shot = rb.gameObject.AddComponent<T>().Wire();
        Engine.Asset(rb.gameObject);
        return shot;
    }

    /// <summary>
    /// Turns gravity back on, at 4 unless given, for enemies that walk or land.
    /// </summary>
    protected static Rigidbody2D Body(Component c, float gravity = 4)
    {
        var rb = c.GetComponent<Rigidbody2D>();
        rb.gravityScale = gravity;
        return rb;
    }

    protected static GameObject Counted(string name)
    {
        GameObject prefab = Scenes.Prefab(name);
        prefab.AddComponent<Tally>();
        return prefab;
    }
}

public class EnemyTests : EnemyHost
{
    [Fact]
    public void BulletsWearAnEnemyDownForScore()
    {
        Stage();
        var enemy = Enemy<EnemyCtrl>(5);
        Engine.Step();
        // A bullet from 3 flying right at 20 hits the enemy at 5 within six frames. It leaves hp
        // at 4, a half-transparent red tint that clears after 0.1 s, and a hit1 copy.
        Shot("PlayerBullet", 3, 0.8f, 20);
        Engine.Frames(6);
        Assert.Equal(4, enemy.hp);
        Assert.Equal(new Color(1, 0, 0, 0.5f), enemy.GetComponent<SpriteRenderer>().color);
        Assert.NotNull(GameObject.Find("hit1(Clone)"));
        Engine.Seconds(0.1f);
        Assert.Equal(1, enemy.GetComponent<SpriteRenderer>().color.g);
        // With hp 1, the next hit kills the enemy. Expected results: Score.scoreR at 10,
        // BossHealth down from 10 to 9, downSE played and a des1 copy.
        enemy.hp = 1;
        BossHealth.health = 10;
        Shot("PlayerBullet", 4, 0.8f, 20);
        Engine.Frames(6);
        Assert.True(enemy == null);
        Assert.Equal(10, Score.scoreR);
        Assert.Equal(9, BossHealth.health);
        Assert.Contains("downSE", Played());
        Assert.NotNull(GameObject.Find("des1(Clone)"));
    }

    [Fact]
    public void SpikesKillWithoutScoreAndDeathFreesTheHeldPlayer()
    {
        Stage();
        var enemy = Enemy<EnemyCtrl>(5);
        var plain = Enemy<Enemy0Ctrl>(-5);
        Engine.Step();
        // Hari shots kill both kinds and add no score.
        Shot("Hari", 3, 0.8f, 20);
        Shot("Hari", -3, 0.8f, -20);
        Engine.Frames(6);
        Assert.True(enemy == null && plain == null);
        Assert.Equal(0, Score.scoreR);

        var holder = Enemy<EnemyCtrl>(8);
        // Tagged Dead, the holder survives the spike, but the hold on the player ends; OnDead
        // clears er.follow.
        holder.tag = "Dead";
        Shot("Hari", 6, 0.8f, 20);
        Reference.refe.pr.OnRestraint();
        holder.er.follow = true;
        Engine.Frames(6);
        Assert.True(holder != null); // Hari kills only an Enemy-tagged one
        Assert.False(Reference.refe.pr.restraint);
        holder.OnDead();
        Assert.False(holder.er.follow);
    }

    [Fact]
    public void OnlyEnemyTaggedOnesDropItemsAboutOneInFour()
    {
        Stage();
        GameObject item = Counted("item");
        // Seed 3 fixes the random draws. About one in four of 40 Enemy-tagged deaths, 10, should
        // drop, and anything from 4 to 16 is accepted. The 20 Boss-tagged deaths must add none.
        Random.InitState(3);
        for (int i = 0; i < 40; i++)
        {
            var e = Enemy<EnemyCtrl>(20 + i * 3);
            e.item = item;
            e.hp = 0;
        }
        Engine.Frames(2);
        Assert.InRange(Tally.made, 4, 16);
        int drops = Tally.made;
        for (int i = 0; i < 20; i++)
        {
            var boss = Enemy<EnemyCtrl>(20 + i * 3);
            boss.item = item;
            boss.tag = "Boss";
            boss.hp = 0;
        }
        Engine.Frames(2);
        Assert.Equal(drops, Tally.made);
    }
}
