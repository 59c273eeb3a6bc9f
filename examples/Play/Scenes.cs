using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The engine's part that the scenes would hold: each scene's objects made from the real scripts,
// with blank sprites and silent clips in place of the art and sound.
public static class Scenes
{
    public static readonly string[] Names = { "Title", "Stage00", "StageSelect", "Stage01 1", "Stage01 2", "Stage01 Boss", "Ending" };

    public static void Start()
    {
        SceneManager.buildScenes = Names.ToList();
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        Engine.Open("Title");
    }

    public static void Build(string scene)
    {
        GManager gm = Manager();
        SceneFader fader = Fader();
        switch (scene)
        {
            case "Title":
                var menu = Make("Menu").AddComponent<Menu>();
                menu.sceneFader = fader;
                menu.selectSE = gm.selectSE;
                menu.decisionSE = gm.decisionSE;
                var cursor = Make("Cursor").AddComponent<Cursor>();
                cursor.menu = menu;
                cursor.cursor = -1.5f;
                cursor.pos = 3;
                break;
            case "Stage00":
                Stage(fader);
                Block("Ground", -10.5f, 2, 1, 6);
                Block("Ground", 30.5f, 2, 1, 6);
                var coin = Block("Coin", 3, 1, 0.5f, 0.5f, true).gameObject.AddComponent<ScoreItem>();
                coin.addScore = 10;
                coin.getCoinSE = new AudioClip("coinSE");
                Walker(12, 0.8f);
                var exit = Block("Exit", 25, 2, 1, 4, true).gameObject.AddComponent<GoStage>();
                exit.sceneFader = fader;
                exit.lifePoint = 4;
                exit.addScore = 100;
                break;
            case "StageSelect":
                var pc = Make("PlayerCursor").AddComponent<PlayerCursor>();
                pc.sceneFader = fader;
                for (int i = 0; i < 4; i++) pc.stageIcon.Add(Make("StageIcon" + i));
                pc.stageIcon.ForEach(icon => icon.SetActive(false));
                pc.selectSE = gm.selectSE;
                pc.decisionSE = gm.decisionSE;
                break;
            case "Ending":
                var ending = Make("Ending").AddComponent<Ending>();
                ending.sceneFader = fader;
                ending.down = 1;
                break;
            default:
                Stage(fader);
                break;
        }
    }

    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y);
        return go;
    }

    public static GameObject Prefab(string name) => Engine.Asset(new GameObject(name));

    public static LayerMask Mask(params string[] layers) => LayerMask.GetMask(layers);

    // A collider of the given size; solid ground unless it is a trigger.
    public static BoxCollider2D Block(string name, float x, float y, float w, float h, bool trigger = false)
    {
        GameObject go = Make(name, x, y);
        if (name == "Ground") go.layer = LayerMask.NameToLayer("Ground");
        go.tag = name == "Ground" ? "Ground" : "Untagged";
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return box;
    }

    public static GManager Manager()
    {
        var gm = Make("GManager").AddComponent<GManager>();
        gm.gameObject.AddComponent<AudioSource>();
        foreach (var field in typeof(GManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            field.SetValue(gm, new AudioClip(field.Name));
        return gm;
    }

    public static SceneFader Fader()
    {
        var fader = Make("SceneFader").AddComponent<SceneFader>();
        fader.img = fader.gameObject.AddComponent<Image>();
        fader.curve = AnimationCurve.Linear(0, 0, 1, 1);
        return fader;
    }

    // What every playing stage holds: the player with its HUD and camera, the score, restart and pause.
    static void Stage(SceneFader fader)
    {
        Player(0, 0.8f, fader);
        Block("Ground", 10, -0.5f, 40, 1);
        var score = Make("Score").AddComponent<TextMeshPro>();
        score.gameObject.AddComponent<Score>();
        Make("Restart").AddComponent<Restart>();
        Make("EventSystem").AddComponent<EventSystem>();
        var pause = Make("PauseMenu").AddComponent<PauseMenuu>();
        pause.pauseMenuUI = Make("PauseMenuUI");
        pause.sceneFader = fader;
        var cursor = Make("PauseCursor").AddComponent<PauseCursor>();
        cursor.menu = pause;
        cursor.cursor = -1.5f;
        cursor.pos = 3;
    }

    public static PlayerCtrl Player(float x, float y, SceneFader fader)
    {
        GameObject player = Make("Player", x, y);
        player.tag = "Player";
        player.layer = LayerMask.NameToLayer("Player");
        var rb = player.AddComponent<Rigidbody2D>();
        rb.gravityScale = 4;
        var box = player.AddComponent<BoxCollider2D>();
        box.size = new Vector2(0.8f, 1.6f);
        var sr = player.AddComponent<SpriteRenderer>();
        var anim = player.AddComponent<Animator>();
        Make("GroundCheckL", x - 0.3f, y - 0.85f, player.transform);
        Make("GroundCheckR", x + 0.3f, y - 0.85f, player.transform);
        Transform fire = Make("FirePoint", x + 1, y, player.transform).transform;
        var dust = Make("FootDust", x, y - 0.8f, player.transform).AddComponent<ParticleSystem>();

        var pc = player.AddComponent<PlayerCtrl>();
        pc.speed = 5;
        pc.jumpPower = 15;
        pc.knockBackX = pc.knockBackY = 300;
        pc.rLayer = Mask("Ground");
        pc.groundCheck = player.transform.Find("GroundCheckL");
        pc.firePoint = pc.firePoint2 = pc.firePoint3 = fire;
        pc.footSteps = dust;
        pc.startTimeBtwAttack = 0.3f;
        foreach (var field in typeof(PlayerCtrl).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(pc, new AudioClip(field.Name));
            if (field.FieldType == typeof(GameObject)) field.SetValue(pc, Prefab(field.Name));
        }

        var gauge = Make("EscapeGauge").AddComponent<EscapeGauge>();
        gauge.slider = gauge.gameObject.AddComponent<Slider>();
        gauge.gameObject.SetActive(false);
        GameObject cam = Make("Main Camera", x, y);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        var shake = cam.AddComponent<CameraShake>();
        shake.camAnim = cam.AddComponent<Animator>();

        var pr = player.AddComponent<PRestraint>();
        pr.bc = box;
        pr.rb = rb;
        pr.anim = anim;
        pr.sr = sr;
        pr.footSteps = dust;
        pr.upspeed = 10;
        pr.shake = shake;
        pr.eg = gauge;
        pr.escapeGauge = gauge.gameObject;
        pr.sceneFader = fader;
        player.AddComponent<PlayerPos>().pc = pc;

        var motor = cam.AddComponent<CameraMotor>();
        motor.playerTransform = motor.LookAt = player.transform;
        motor.pr = pr;

        var health = Make("HUD").AddComponent<PlayerHealth>();
        health.fullHeart = new Sprite { name = "fullHeart" };
        health.emptyHeart = new Sprite { name = "emptyHeart" };
        health.hearts = Enumerable.Range(0, 10).Select(i => Make("Heart" + i).AddComponent<Image>()).ToArray();
        health.icons = Enumerable.Range(0, 4).Select(i => Make("Icon" + i).AddComponent<Image>()).ToArray();

        var refe = Make("Reference").AddComponent<Reference>();
        refe.player = player;
        refe.playerPos = player.transform;
        refe.pc = pc;
        refe.pr = pr;
        refe.health = health;
        return pc;
    }

    // An enemy that walks once it has seen the player, turns at walls and grabs.
    public static Enemy4 Walker(float x, float y)
    {
        GameObject enemy = Make("Enemy4", x, y);
        enemy.tag = "Enemy";
        enemy.layer = LayerMask.NameToLayer("Enemy");
        var rb = enemy.AddComponent<Rigidbody2D>();
        rb.gravityScale = 4;
        enemy.AddComponent<BoxCollider2D>().size = new Vector2(1, 1.6f);
        enemy.AddComponent<SpriteRenderer>();
        var anim = enemy.AddComponent<Animator>();

        var er = enemy.AddComponent<EnemyRestraint>();
        er.rb = rb;
        er.anim = anim;
        er.sr = enemy.GetComponent<SpriteRenderer>();
        er.boxpoint = enemy.transform;
        er.saizu = new Vector2(1, 1.6f);
        er.grab = Mask("Player");

        var ctrl = enemy.AddComponent<EnemyCtrl>();
        ctrl.er = er;
        ctrl.hit1 = Prefab("hit1");
        ctrl.des1 = Prefab("des1");
        ctrl.item = Prefab("item");
        ctrl.downSE = new AudioClip("downSE");

        var walker = enemy.AddComponent<Enemy4>();
        walker.er = er;
        walker.rb = rb;
        walker.anim = anim;
        walker.speed = 2;
        walker.check = Sensor<EnemyCheck>(enemy, 0, 0, 8, 2);
        walker.coll = Sensor<EnemyCollision>(enemy, -0.6f, 0.2f, 0.2f, 0.5f);
        return walker;
    }

    public static T Sensor<T>(GameObject owner, float dx, float dy, float w, float h) where T : Component
    {
        Vector3 p = owner.transform.position;
        GameObject go = Make(typeof(T).Name, p.x + dx, p.y + dy, owner.transform);
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = true;
        return go.AddComponent<T>();
    }
}
