/*
 * Covers world objects around the player: pickups, checkpoints, moving and falling platforms,
 * walls, doors, box sets, cameras, parallax, effects and UI widgets. Item builds a small block
 * named after the component type at the player's height of 0.8, attaches the component and wires
 * it. Walking right with a held key therefore reaches items placed at growing x. Most checks then
 * read global state: score, health, GManager flags and the list of played clips.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class WorldTests : EnemyHost
{
    /// <summary>
    /// Items default to triggers, and passing false makes a solid block instead.
    /// </summary>
    static T Item<T>(float x, bool trigger = true) where T : Component
    {
        var box = Scenes.Block(typeof(T).Name, x, 0.8f, 0.5f, 0.5f, trigger);
        return box.gameObject.AddComponent<T>().Wire();
    }

    [Fact]
    public void PickupsGiveScoreLifeAndPowers()
    {
        Stage();
        var coin = Item<ScoreItem>(1);
        coin.addScore = 10;
        var life = Item<LifeUp>(2, false);
        var power = Item<PowerUp>(3);
        power.powerup = new[] { true, false, false, true };
        var gone = Item<Destroy>(4);
        var spent = Item<LifeUp>(6);
        spent.life = 2;
        GManager.instance.lifeUp[2] = true;
        var owned = Item<PowerUp>(7);
        owned.powerup[1] = true;
        GManager.instance.taiku = true;
        PlayerHealth.health = 2;
        Engine.Hold("right");
        Engine.Seconds(1f);
        Assert.True(coin == null && life == null && power == null && gone == null);
        // Both of these disappear too, yet only three clips play, so neither one gives a sound.
        Assert.True(spent == null && owned == null);
        // 30 is the coin's 10 plus 20, the same amount the next test gets from one LifeUp, and
        // health goes from 2 to 3.
        Assert.Equal(30, Score.scoreR);
        Assert.Equal(3, PlayerHealth.health);
        Assert.True(GManager.instance.doubleJump && GManager.instance.slash && !GManager.instance.dush);
        Assert.Equal(new[] { "getCoinSE", "CoinSE", "powerupSE" }, Played());
        Assert.True(GManager.instance.lifeUp[0]);
        var spell = Item<Destroy>(-3);
        // Syoumetu removes the object within one step without the player touching it.
        spell.Syoumetu();
        Engine.Step();
        Assert.True(spell == null);
    }

    [Fact]
    public void ACollectedLifeUpIsGoneWhenTheSceneLoadsAgain()
    {
        var lifeUps = new LifeUp[2];
        // The handler runs on every load, including the reload after r, and replaces both array
        // entries. The final check therefore reads the fresh objects, and the one for slot 0 is
        // gone at once because that LifeUp was collected earlier.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Scenes.Build(scene.name);
            for (int i = 0; i < 2; i++)
            {
                lifeUps[i] = Item<LifeUp>(2 + 10 * i);
                lifeUps[i].life = i;
            }
        };
        Engine.Open("Stage01 1");
        Engine.Step();
        PlayerHealth.health = 2;
        Engine.Hold("right");
        Engine.Seconds(1f);
        Assert.True(lifeUps[0] == null && lifeUps[1] != null);
        Assert.Equal((3, 20), (PlayerHealth.health, Score.scoreR));
        Press("r");
        Assert.Equal("Stage01 1", Active);
        Assert.True(lifeUps[0] == null && lifeUps[1] != null);
    }

    [Fact]
    public void CheckpointsSaveTheSpotAndRefillHealth()
    {
        PlayerCtrl pc = Stage();
        var check = Item<CheckPoint>(2);
        var half = Item<Halfwaypoint>(4);
        half.truePoint.SetActive(false);
        PlayerHealth.health = 1;
        Engine.Hold("right");
        Engine.Seconds(1f);
        Assert.True(check.check && check.anim.GetBool("check"));
        Assert.Contains("coinSE", Played());
        // The saved point is the checkpoint's own position. Touching it also refills health from 1
        // to 4 and clears startPoint.
        Assert.Equal(new Vector2(2, 0.8f), GManager.instance.LastCheckPoints);
        Assert.False(GManager.instance.startPoint);
        Assert.Equal(4, PlayerHealth.health);
        Assert.True(half.truePoint.activeSelf && !half.falsePoint.activeSelf);

        Engine.Hold();
        Engine.Open("Stage01 1");
        Scenes.Player(0, 5, Scenes.Fader());
        Engine.Step();
        // After the stage reopens, the player placed at x 0 is moved to the saved x of 2.
        Assert.Equal(2, Reference.refe.player.transform.position.x);
        var hidden = Item<CheckPoint>(8);
        GManager.instance.LP = 1;
        Engine.Step();
        Assert.False(hidden.gameObject.activeSelf);
    }

    [Fact]
    public void PlatformsMoveCircleAndDrop()
    {
        Stage();
        var idou = Item<IdouYuka>(0);
        idou.transform.position = new Vector3(0, 3);
        idou.moveSpeed = idou.moveUpSpeed = 5;
        idou.speedXR = 1; idou.speedXL = -1; idou.speedYU = 4; idou.speedYD = 2;
        var center = Scenes.Make("Center", 10, 10);
        var mawaru = Item<MawaruYuka>(0).Set("rotationCenter", center.transform).Set("angularSpeed", 100f);
        float minX = 0, maxX = 0;
        for (int i = 1; i <= 200; i++)
        {
            Engine.Step();
            minX = System.Math.Min(minX, idou.transform.position.x);
            maxX = System.Math.Max(maxX, idou.transform.position.x);
            float a = (i - 1) * 2f;
            // The expected angle grows by 2 each step, starting from 0 on the first, on a circle
            // of radius 2 around the center at (10, 10). Only one decimal place is checked.
            Assert.Equal(10 + 2 * Mathf.Cos(a), mawaru.transform.position.x, 1);
            Assert.Equal(10 + 2 * Mathf.Sin(a), mawaru.transform.position.y, 1);
        }
        // Over 200 steps the platform swings between about -1 and 1 in x and stays near the band
        // from 2 to 4 in y around its start at 3.
        Assert.InRange(minX, -1.2f, -0.9f);
        Assert.InRange(maxX, 0.9f, 1.2f);
        Assert.InRange(idou.transform.position.y, 1.85f, 4.15f);

        var otiru = Item<OtiruYuka>(6, false);
        otiru.transform.position = new Vector3(6, 3);
        otiru.rb.isKinematic = true;
        otiru.down = 0.5f;
        GameObject rider = Shot("Player", 6, 4, 0);
        rider.GetComponent<BoxCollider2D>().isTrigger = false;
        rider.GetComponent<Rigidbody2D>().gravityScale = 1;
        Engine.Seconds(0.6f);
        // The platform still holds its height 0.6 seconds in and has dropped by 1 second.
        Assert.Equal(3, otiru.transform.position.y);
        Engine.Seconds(0.4f);
        Assert.True(otiru.transform.position.y < 3);
    }

    [Fact]
    public void WallsDoorsBoxesAndTalismans()
    {
        PlayerCtrl pc = Stage();
        var kabe = Add<Kabe>("Kabe");
        kabe.kabe = Scenes.Make("Wall");
        kabe.addScore = 50;
        Engine.Step();
        // Destroying the wall object makes Kabe add its 50 points and remove itself within two
        // frames.
        Object.Destroy(kabe.kabe);
        Engine.Frames(2);
        Assert.Equal(50, GManager.instance.score);
        Assert.True(kabe == null);

        var cam = Add<CameraCtrl>("RoomCam");
        cam.speed = 0.1f;
        var door = Item<Door>(2);
        door.cam = cam;
        door.nextRoom = Scenes.Make("Next", 20, 0).transform;
        Engine.Hold("right");
        Engine.Seconds(0.5f);
        Engine.Hold();
        Engine.Seconds(1f);
        // Passing through the door moves the camera to the next room's x of 20 within the 1.5
        // seconds.
        Assert.Equal(20, cam.transform.position.x, 0);

        var set = Add<HatenaSet>("Hatena");
        set.boxPrefab = Counted("box");
        set.setX = 4; set.posX = 3; set.syokiiti = 1;
        Engine.Step();
        // One step of HatenaSet makes three boxes through the counted prefab, and the first one
        // found sits at (4, 2).
        Assert.Equal(3, Tally.made);
        Assert.Equal(new Vector3(4, 2), GameObject.Find("box(Clone)").transform.position);

        var talisman = Item<PManager>(pc.transform.position.x);
        Engine.Frames(2);
        // The talisman is on while the player overlaps it and off two frames after the player is
        // moved to x -5.
        Assert.True(talisman.isOn);
        pc.transform.position = new Vector3(-5, 0.8f);
        Engine.Frames(2);
        Assert.False(talisman.isOn);
    }

    [Fact]
    public void CamerasFollowWithinBoundsAndSnapWhileRestrained()
    {
        PlayerCtrl pc = Stage();
        GameObject cam = GameObject.Find("Main Camera");
        var motor = cam.GetComponent<CameraMotor>();
        motor.pos = 1;
        var shake = cam.GetComponent<CameraShake>();
        var fresh = Add<CameraShake>("Shake");
        fresh.camAnim = fresh.gameObject.AddComponent<Animator>();
        fresh.camAnim.SetBool("zoomin", true);
        var follow = Add<FollowCamera>("Follow");
        var along = Add<MainCameraMovement>("Along", 0, 7).Set("characterPosition", pc.transform);
        Engine.Step();
        Assert.False(fresh.camAnim.GetBool("zoomin"));
        pc.transform.position = new Vector3(5, 0.8f);
        Engine.Step();
        // The camera x moves to 0.45 after one step, then settles at 3 instead of 5. Meanwhile
        // FollowCamera copies the player's position and MainCameraMovement keeps its own y of 7.
        Assert.Equal(0.45f, cam.transform.position.x, 3);
        Engine.Frames(100);
        Assert.Equal(3, cam.transform.position.x, 2);
        Assert.Equal(0.8f, cam.transform.position.y, 2);
        Assert.Equal(new Vector3(5, 0.8f), follow.transform.position);
        Assert.Equal(new Vector3(5, 7), along.transform.position);

        Reference.refe.pr.OnRestraint();
        Engine.Step();
        // Restraint snaps the camera straight to the player's x and to one above its y of 0.8, and
        // turns zoomin back on.
        Assert.Equal(new Vector3(5, 1.8f), cam.transform.position);
        Assert.True(shake.camAnim.GetBool("zoomin"));
        shake.CamShake();
        shake.CamDush();
        shake.ZoomOut();
        Assert.True(shake.camAnim.GetBool("shake") && shake.camAnim.GetBool("dush") && shake.camAnim.GetBool("zoomout"));
        Assert.False(shake.camAnim.GetBool("zoomin"));
    }

    [Fact]
    public void ZoomEasesSizeAndPlaceAndLayersParallax()
    {
        var cam = Add<Camera>("Cam");
        cam.tag = "MainCamera";
        var zoom = Add<CameraZoom>("Zoom");
        zoom.target = new[] { new Vector3(0, 0), new Vector3(4, 2) };
        zoom.speed = 0.5f;
        zoom.zoomActive = true;
        var layer = Add<SpriteRenderer>("Layer", 0, 5);
        layer.sprite = new Sprite { size = new Vector2(20, 10) };
        var parallax = layer.gameObject.AddComponent<BackGroundParallax>();
        parallax.cam1 = new GameObject("Follower");
        parallax.parallaxEffect = 0.5f;
        parallax.parallaxEffect2 = 0.5f;
        Engine.Frames(2);
        // Before the follower moves, the layer stays at its start.
        Assert.Equal(new Vector3(0, 5), layer.transform.position);
        Engine.Frames(20);
        // While zoom is active, the camera eases to size 3 and to the second target. Turning zoom
        // off eases the size back to 5.
        Assert.Equal(3, cam.orthographicSize, 2);
        Assert.Equal(new Vector3(4, 2), cam.transform.position);
        zoom.zoomActive = false;
        Engine.Frames(20);
        Assert.Equal(5, cam.orthographicSize, 2);

        parallax.cam1.transform.position = new Vector3(42, 2);
        Engine.Step();
        // With both effects at 0.5, x becomes 42 × 0.5 = 21 and y becomes 5 + 2 × 0.5 = 6. On the
        // next step the layer jumps on by the sprite's width of 20, to 41.
        Assert.Equal(new Vector3(21, 6), layer.transform.position);
        Engine.Step();
        Assert.Equal(41, layer.transform.position.x, 3);
    }

    [Fact]
    public void EffectsEndPulseAndFade()
    {
        var burst = Add<ParticleSystem>("Burst");
        burst.loop = false;
        burst.duration = 0.5f;
        burst.gameObject.AddComponent<EffectDestroy>();
        var looping = Add<ParticleSystem>("Loop");
        looping.gameObject.AddComponent<EffectDestroy>();
        var alpha = Add<Stage4BossAlpha>("Alpha").Wire();
        alpha.speed = 1; alpha.uplimit = 0.8f; alpha.downlimit = 0.2f; alpha.alpha = 0.5f;
        alpha.r = 1;
        var fanfare = Add<Fanfare>("Fanfare");
        fanfare.audioSource = fanfare.gameObject.AddComponent<AudioSource>();
        fanfare.speed = 2;
        float low = 1, high = 0;
        for (int i = 0; i < 100; i++)
        {
            Engine.Step();
            low = System.Math.Min(low, alpha.sr.color.a);
            high = System.Math.Max(high, alpha.sr.color.a);
        }
        // The 100 steps outlast the 0.5-second non-looping burst, which is destroyed, while the
        // looping one stays.
        Assert.True(burst == null);
        Assert.True(looping != null);
        // The alpha pulses between downlimit 0.2 and uplimit 0.8 within tolerance, and red stays
        // at 1.
        Assert.InRange(low, 0.18f, 0.22f);
        Assert.InRange(high, 0.78f, 0.82f);
        Assert.Equal(1, alpha.sr.color.r);
        // The fanfare volume fades to 0 at speed 2.
        Assert.Equal(0, fanfare.audioSource.volume, 2);
    }

    [Fact]
    public void WidgetsShowValuesAndReferenceStaysSingle()
    {
        var show = Add<ShowValueScript>("Show");
        show.percentageText = Add<TextMeshProUGUI>("Percent");
        show.textpdate(0.456f);
        // The fraction is shown as a whole percentage, so 45.6 rounds to 46.
        Assert.Equal("46%", show.percentageText.text);

        var text = Add<TextMeshProUGUI>("Text");
        var plain = Add<TMP_Dropdown>("Plain");
        var placeholder = Add<TMP_Dropdown>("Placeholder");
        var sample = Add<DropdownSample>("Sample").Set("text", text).Set("dropdownWithoutPlaceholder", plain).Set("dropdownWithPlaceholder", placeholder);
        // A value of -1 on the placeholder dropdown counts as no selection.
        placeholder.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
        plain.value = 2;
        placeholder.value = 1;
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);

        var first = Add<Reference>("First");
        var second = Add<Reference>("Second");
        Engine.Step();
        Assert.Same(first, Reference.refe);
        // The second Reference is removed along with its whole GameObject, leaving the first as
        // the single instance.
        Assert.True(second == null && second.gameObject == null);
    }
}
