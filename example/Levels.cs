/*
 * Builds each of the five level scenes in code, filling in the fields of each level's scripts the
 * way its scene would, and sets describe to a closure that Line calls after every wait to report
 * the HUD, her position and what the level spawns. Level1 and Level3 wire a portrait 2D layout
 * with a GameManager and a character. Level2 and Level4 use 3D colliders, prefabs, scrolling tiles
 * and a retry bound to the manager's reset. Level5 sets up a boss fight over three bases. The
 * helpers Places, Ahead and Viewport turn live objects into short text, and Viewport writes screen
 * coordinates in the form the touch command takes.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The five level scenes.
/// </summary>
public partial class Scene
{
    void Level1()
    {
        // Portrait 640 by 1024 with orthographic size 16, so the view is 32 units tall and 20
        // wide, and the HUD corner at (-8, 14) lies inside it.
        Camera cam = MakeCamera(0, 0, 16, 640, 1024);
        Hud h = MakeHud(cam, -8, 14);
        GameObject border = Engine.MakePrefab(new GameObject("Border"));
        Art(border, 2, 10);
        GameObject magic = Engine.MakePrefab(new GameObject("Magic"));
        magic.tag = "Magic";
        magic.AddComponent<Magic1>();
        Art(magic, 1, 1);
        Box2D(magic, 1, 1);
        // The Magics parent is never stored; describe finds it again by name with GameObject.Find
        // each time it runs.
        new GameObject("Magics");
        GameObject platforms = new GameObject("Platforms");
        // One platform per entry, stacked five units apart from y -13: entry 0 lands at (0, -13)
        // and entry 5 at (-3, 12), so all six start inside the 32-unit-tall view.
        float[] xs = { 0, -4, 3, -2, 4, -3 };
        for (int i = 0; i < xs.Length; i++)
        {
            GameObject p = Make("Platform" + i, xs[i], -13 + 5 * i, platforms.transform);
            p.tag = "Platform";
            Art(p, 3, 0.5f);
            Box2D(p, 3, 0.5f);
            p.AddComponent<AudioSource>();
            Platform1 platform = p.AddComponent<Platform1>();
            platform.idleSprite = Blank("idle");
            platform.foldSprite = Blank("fold");
            platform.sfx = Sfx("spin");
        }
        // Touch UI and background are children of the camera, so they move with it; with the
        // camera at z -10, their local depths 10 and 20 put them at world z 0 and 10.
        GameObject touchUI = Make("TouchUI", 0, 0, cam.transform, 10);
        GameObject background = Make("Background", 0, 0, cam.transform, 20);

        GameManager1 manager = new GameObject("GameManager").AddComponent<GameManager1>();
        manager.magic1Prefab = magic;
        manager.borderPrefab = border;
        manager.leftBorderParent = new GameObject("LeftBorder").transform;
        manager.rightBorderParent = new GameObject("RightBorder").transform;
        manager.BG1 = Make("BG1", 0, 0, background.transform).transform;
        manager.BG2 = Make("BG2", 0, -3, background.transform).transform;
        manager.touchUI = touchUI.transform;
        // The two touch areas sit six units either side of centre, near the bottom of the view.
        manager.touchLeft = Make("TouchLeft", -6, -13, touchUI.transform).transform;
        manager.touchRight = Make("TouchRight", 6, -13, touchUI.transform).transform;

        GameObject her = Make("Character", 0, -10);
        her.tag = "Player";
        Art(her, 2, 3);
        // Gravity scale 1 and not kinematic, so unlike the level 3 and level 5 characters, this
        // one is moved by physics.
        Body2D(her, 1, false);
        Box2D(her, 2, 3);
        her.AddComponent<AudioSource>();
        Character1 c = her.AddComponent<Character1>();
        c.jumpForce = 15;
        c.horizontalSpeed = 6;
        c.magicsToWin = 10;
        c.pauseButton = h.pause;
        c.negativeFeedbackPopUp = h.popup;
        c.negativeFeedbackPopUpText = h.popupText;
        c.pointsDisplay = h.points;
        c.cUp = Blank("up");
        c.cDown = Blank("down");
        c.magicSFX = Sfx("magic");
        c.jumpSFX = Sfx("jump");
        // The foot is a thin trigger 1.5 units below her centre, which is the bottom edge of her
        // 3-unit-tall box.
        GameObject foot = Make("Foot", 0, -1.5f, her.transform);
        foot.AddComponent<Foot1>();
        Box2D(foot, 1.5f, 0.3f);
        // Evaluated at every wait, so it reports live positions; Places skips inactive children,
        // so platforms and magic that have been switched off drop out of the list.
        describe = () => Show(h, her.transform) + " | platforms" + Places(platforms) + " | magic" + Places(GameObject.Find("Magics"));
    }

    /// <summary>Where the active children of a parent are.</summary>
    static string Places(GameObject parent)
    {
        string list = "";
        // Enumerating a Transform gives its direct children only, so grandchildren are never
        // listed. Each active child adds " (x, y)" with one decimal and a dot separator whatever
        // the machine's culture, e.g. " (0.0, -13.0)"; a parent with no active children gives "
        // none".
        foreach (Transform t in parent.transform)
            if (t.gameObject.activeSelf) list += string.Format(CultureInfo.InvariantCulture, " ({0:F1}, {1:F1})", t.position.x, t.position.y);
        return list == "" ? " none" : list;
    }

    void Level2()
    {
        // Landscape 1024 by 576 with size 8, starting at (5, 4); the FollowPlayerL02 added to this
        // camera below is given the player.
        Camera cam = MakeCamera(5, 4, 8, 1024, 576);
        Hud h = MakeHud(cam, -12, 6.5f);
        // Every sound of the level is a separate AudioSource on the one AudioManager object, with
        // two of them making up leafHit.
        AudioManagerL02 audio = new GameObject("AudioManager").AddComponent<AudioManagerL02>();
        audio.waterAmbience = audio.gameObject.AddComponent<AudioSource>();
        audio.music = audio.gameObject.AddComponent<AudioSource>();
        audio.jump = audio.gameObject.AddComponent<AudioSource>();
        audio.landingLeaf = audio.gameObject.AddComponent<AudioSource>();
        audio.leafHit = new[] { audio.gameObject.AddComponent<AudioSource>(), audio.gameObject.AddComponent<AudioSource>() };
        audio.snifferAttack = audio.gameObject.AddComponent<AudioSource>();
        audio.score = audio.gameObject.AddComponent<AudioSource>();
        audio.losingScore = audio.gameObject.AddComponent<AudioSource>();

        // Her mass makes a jump's impulse land on the next platform, 15 units on.
        GameObject her = Make("Player", 0, 0.5f);
        her.tag = "Player";
        her.AddComponent<Rigidbody>().mass = 80;
        // Her box is solid, like the platform's below, while the coin's box and the sniffer's
        // attack area are triggers.
        Box(her, 1, 1, 1, false);
        PlayerL02 player = her.AddComponent<PlayerL02>();
        player.sprite = her.AddComponent<tk2dSpriteAnimator>();
        FollowPlayerL02 follow = cam.gameObject.AddComponent<FollowPlayerL02>();
        follow.player = player;

        GameObject platform = Engine.MakePrefab(new GameObject("Platform"));
        platform.tag = "Platform";
        // Kinematic, so the platform is not moved by gravity or collisions, only by whatever sets
        // its position.
        platform.AddComponent<Rigidbody>().isKinematic = true;
        Box(platform, 6, 1, 5, false);
        PlatformL02 leaf = platform.AddComponent<PlatformL02>();
        leaf.minLimit = -3;
        leaf.maxLimit = 3;
        leaf.waitDelay = 1;
        leaf.subPlatform = Make("SubPlatform", 0, 0, platform.transform);

        GameObject coin = Engine.MakePrefab(new GameObject("Coin"));
        coin.tag = "Coin";
        Box(coin, 2, 7, 10, true);
        coin.AddComponent<CoinL02>();

        GameObject sniffer = Engine.MakePrefab(new GameObject("Sniffer"));
        SnifferL02 s = sniffer.AddComponent<SnifferL02>();
        s.sprite = sniffer.AddComponent<tk2dSpriteAnimator>();
        s.dust = Make("Dust", 0, 0, sniffer.transform).AddComponent<tk2dSprite>();
        // The attack area hangs 2.7 units below the sniffer at local z -12, and it, not the
        // sniffer root, carries the Enemy tag and a 6 by 2 by 10 trigger box.
        s.areaAttack = Make("AreaAttack", 0, -2.7f, sniffer.transform, -12);
        s.areaAttack.tag = "Enemy";
        Box(s.areaAttack, 6, 2, 10, true);

        ScrollL02 scroll = new GameObject("Scroll").AddComponent<ScrollL02>();
        scroll.cameraGameplay = cam.transform;
        // Three rows of three tiles, at heights 8, -1 and -2 and depths 10, 0 and -10; each width
        // field below is set to 20, matching the renderer width that Tiles gives every tile.
        scroll.grassUp = Tiles("GrassUp", 3, 8, 10);
        scroll.water = Tiles("Water", 3, -1, 0);
        scroll.grassBottom = Tiles("GrassBottom", 3, -2, -10);
        scroll.grassUpWidth = scroll.waterWidth = scroll.grassBottomWidth = 20;

        GameManagerL02 manager = new GameObject("GameManager").AddComponent<GameManagerL02>();
        manager.cameraGameplay = follow;
        manager.player = player;
        manager.scrollBackground = scroll;
        manager.scoreText = h.points;
        manager.maxScore = 10;
        manager.popUp = h.popup;
        manager.pauseButton = h.pause;
        manager.platformPrefab = platform;
        manager.coinPrefab = coin;
        manager.snifferPrefab = sniffer;

        // The tip is a child of the HUD root at z -1 and starts active; its OK button's
        // SnifferButton is given the tip as its popUp.
        GameObject tip = Make("SnifferTip", 0, 0, h.root.transform, -1);
        GameObject ok = Make("OkButton", 10, 5, tip.transform);
        Box2D(ok, 3, 2);
        ok.AddComponent<SnifferButton>().popUp = tip;

        // The retry command is routed here; levels 1, 3 and 5 set no retry, so in those scenes the
        // command answers that it is not in this scene.
        retry = h.Retry(manager.reset);
        describe = () => Show(h, her.transform) + (tip.activeSelf ? " | sniffer tip up" : "");
    }

    /// <summary>
    /// Makes count unparented tiles named name0, name1 and so on, all at x 0 with the given y and
    /// depth z, each with a 20 by 4 by 1 renderer, and returns their transforms in that order.
    /// </summary>
    static Transform[] Tiles(string name, int count, float y, float z)
    {
        Transform[] tiles = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            GameObject tile = Make(name + i, 0, y, null, z);
            tile.AddComponent<MeshRenderer>().size = new Vector3(20, 4, 1);
            tiles[i] = tile.transform;
        }
        return tiles;
    }

    void Level3()
    {
        // Same portrait camera and HUD corner as Level1.
        Camera cam = MakeCamera(0, 0, 16, 640, 1024);
        Hud h = MakeHud(cam, -8, 14);
        GameObject border = Engine.MakePrefab(new GameObject("Border"));
        Art(border, 2, 12);

        // A 24-wide solid-tagged strip at y -15.5, near the bottom edge of the 32-unit view,
        // tagged Platform like level 1's platforms.
        GameObject ground = Make("Ground", 0, -15.5f);
        ground.tag = "Platform";
        Box2D(ground, 24, 1);

        GameObject pendulum = Make("Pendulum", 0, 14);
        // She hangs from the pendulum at local y -24, so with the pendulum at y 14 she starts at
        // world y -10; the same pendulum transform is handed to Character3.
        GameObject her = Make("Character", 0, -24, pendulum.transform);
        her.tag = "Player";
        Art(her, 2, 3);
        // Gravity 0 and kinematic, so physics does not move her; only position changes made in
        // code do.
        Body2D(her, 0, true);
        Box2D(her, 2, 3);
        her.AddComponent<AudioSource>();
        Character3 c = her.AddComponent<Character3>();
        c.negativeFeedbackPopUp = h.popup;
        c.pauseButton = h.pause;
        c.pointsDisplay = h.points;
        c.pendulum = pendulum.transform;
        c.speed = 1;
        c.pointsToWin = 10;
        c.left1Sprite = Blank("left1");
        c.left2Sprite = Blank("left2");
        c.right1Sprite = Blank("right1");
        c.right2Sprite = Blank("right2");
        c.magicSFX = Sfx("magic");

        // The prefab handed to the manager is one Falling magic; two more live instances, a magic
        // and then a hazard, are kept in falling for describe, at index 0 and 1.
        GameObject magic = Engine.MakePrefab(Falling<Magic3>("Magic"));
        GameObject[] falling = { Falling<Magic3>("Magic"), Falling<Hazard3>("Hazard") };
        GameObject mushroom = Make("Mushroom", 3, 20);
        Body2D(mushroom, 0, true);
        Box2D(mushroom, 1, 1);
        // Also kinematic with gravity 0, so the mushroom does not fall.
        mushroom.AddComponent<MushroomProp>().speed = 2;

        GameObject background = Make("Background", 0, 0, null, 20);
        GameManager3 manager = new GameObject("GameManager").AddComponent<GameManager3>();
        manager.borderPrefab = border;
        manager.leftBorderParent = new GameObject("LeftBorder").transform;
        manager.rightBorderParent = new GameObject("RightBorder").transform;
        manager.borderSpeed = 2;
        manager.BG1 = Make("BG1", 0, 0, background.transform).transform;
        // Unlike level 1, BG1 and BG2 both start at the background's origin.
        manager.BG2 = Make("BG2", 0, 0, background.transform).transform;
        manager.clouds = Make("Clouds", 0, 0, background.transform).transform;
        manager.magicPrefab = magic;
        // Reads falling[0] and falling[1] afresh at every wait, giving the current positions of
        // the magic and the hazard.
        describe = () => Show(h, her.transform) + " | magic " + falling[0].transform.position + " hazard " + falling[1].transform.position;
    }

    /// <summary>
    /// Makes an unparented 1.5-unit trigger whose tag equals its name, so "Magic" and "Hazard"
    /// serve as both name and tag. It is not kinematic and has gravity scale 0.3, so it falls at
    /// 0.3 of full gravity, and T is the script added last.
    /// </summary>
    static GameObject Falling<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.tag = name;
        Art(go, 1.5f, 1.5f);
        Body2D(go, 0.3f, false);
        Box2D(go, 1.5f, 1.5f);
        go.AddComponent<T>();
        return go;
    }

    void Level4()
    {
        // She is built before the camera because the camera becomes her child at local (12, 0,
        // -10); the view therefore moves with her and is centred 12 units to her right.
        GameObject her = Make("Player", 0, 0);
        her.tag = "Player";
        her.AddComponent<Rigidbody>().isKinematic = true;
        Box(her, 1.5f, 1.5f, 1, false);
        // Size 10 at 1024 by 576 gives a view 20 tall and about 35.6 wide, so with the offset
        // above she sits about 5.8 units in from the left edge.
        Camera cam = MakeCamera(0, 0, 10, 1024, 576);
        cam.transform.parent = her.transform;
        cam.transform.localPosition = new Vector3(12, 0, -10);
        // The HUD corner at (-15, 8.5) is near the top-left of that 35.6 by 20 view.
        Hud h = MakeHud(cam, -15, 8.5f);
        PlayerL04 player = her.AddComponent<PlayerL04>();
        player.cameraGameplay = cam;

        AudioManagerL04 audio = new GameObject("AudioManager").AddComponent<AudioManagerL04>();
        audio.windAmbience = audio.gameObject.AddComponent<AudioSource>();
        audio.music = audio.gameObject.AddComponent<AudioSource>();
        audio.obstacles = audio.gameObject.AddComponent<AudioSource>();
        audio.score = audio.gameObject.AddComponent<AudioSource>();

        GameObject enemy = Engine.MakePrefab(new GameObject("Obstacle"));
        enemy.tag = "Enemy";
        Box(enemy, 2, 3, 4, true);
        enemy.AddComponent<EnemyL04>();
        GameObject coin = Engine.MakePrefab(new GameObject("Coin"));
        coin.tag = "Coin";
        Box(coin, 1.5f, 1.5f, 4, true);
        coin.AddComponent<CoinL04>();

        ScrollL04 scroll = new GameObject("Scroll").AddComponent<ScrollL04>();
        scroll.cameraGameplay = cam.transform;
        // Ground tiles at y -10 and depth 0; groundWidth matches the 20-unit width Tiles gives.
        scroll.ground = Tiles("Ground", 3, -10, 0);
        scroll.groundWidth = 20;

        GameManagerL04 manager = new GameObject("GameManager").AddComponent<GameManagerL04>();
        manager.player = player;
        manager.scoreText = h.points;
        manager.maxScore = 10;
        manager.popUp = h.popup;
        manager.pauseButton = h.pause;
        manager.scrollBackground = scroll;
        manager.enemyPrefab = enemy;
        manager.coinPrefab = coin;

        retry = h.Retry(manager.reset);
        // The ahead list is rebuilt at every wait from the manager's active children.
        describe = () => Show(h, her.transform) + " | ahead: " + Ahead(manager, her.transform);
    }

    /// <summary>The active obstacles and coins of the manager's pools, relative to her.</summary>
    static string Ahead(GameManagerL04 manager, Transform her)
    {
        // GetComponentsInChildren with false returns only active objects, so obstacles and coins
        // that are switched off are skipped.
        string list = "";
        // Each entry is the offset from her, so a positive x means the object is to her right, on
        // the side the camera looks ahead to.
        foreach (EnemyL04 e in manager.GetComponentsInChildren<EnemyL04>(false)) list += " obstacle" + (e.transform.position - her.position);
        foreach (CoinL04 c in manager.GetComponentsInChildren<CoinL04>(false)) list += " coin" + (c.transform.position - her.position);
        // Obstacles are listed before coins. With neither, the result is "nothing"; otherwise the
        // leading space is trimmed.
        return list == "" ? "nothing" : list.Trim();
    }

    void Level5()
    {
        // Size 5 at 1024 by 576 gives a view 10 tall and about 17.8 wide.
        Camera cam = MakeCamera(0, 0, 5, 1024, 576);
        Hud h = MakeHud(cam, -8, 4);
        // The flash sits at the HUD spot of the points text, slightly in front at z -0.5, and
        // starts hidden; Character5 receives it as displayFlash.
        GameObject flash = Make("DisplayFlash", -8, 4, h.root.transform, -0.5f);
        Art(flash, 1.5f, 1);
        flash.SetActive(false);

        GameManager5 manager = new GameObject("GameManager").AddComponent<GameManager5>();
        manager.gameObject.AddComponent<AudioSource>();
        // Index 0 is highest, smallest and sorted behind with order -1; index 2 is lowest, largest
        // and sorted in front with order 1.
        manager.posByBase = new[] { new Vector2(-6, 1), new Vector2(-5.5f, -1.5f), new Vector2(-5, -4) };
        manager.scaleByBase = new[] { new Vector2(0.8f, 0.8f), new Vector2(1, 1), new Vector2(1.2f, 1.2f) };
        manager.drawOrderByBase = new[] { -1, 0, 1 };
        manager.AllURBasesAreBelongToUS = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Each base sits one unit below its position entry, at (-6, 0), (-5.5, -2.5) and (-5,
            // -5), with z 1.
            manager.AllURBasesAreBelongToUS[i] = Make("Base" + i, manager.posByBase[i].x, manager.posByBase[i].y - 1, null, 1);
            Art(manager.AllURBasesAreBelongToUS[i], 3, 1);
        }
        manager.projectileSFX = Sfx("projectile");

        // She starts exactly at posByBase[1], the middle entry.
        GameObject her = Make("Character", -5.5f, -1.5f);
        her.tag = "Player";
        Art(her, 1.5f, 2);
        Body2D(her, 0, true);
        Box2D(her, 1.5f, 2);
        Character5 c = her.AddComponent<Character5>();
        c.negativeFeedbackPopUp = h.popup;
        c.pauseButton = h.pause;
        c.displayFlash = flash;
        c.pointsDisplay = h.points;
        // Her projectile's speed entries are 8, 10 and 12; the boss's, below, are 6, 5 and 4.
        c.projectile = Projectile("CharacterProjectile", 8, 10, 12);
        c.magicCost = 3;
        c.magicSFX = Sfx("magic");
        c.attackSFX = Sfx("attack");
        c.hitSFX = Sfx("hit");
        c.jumpSFX = Sfx("jump");
        manager.character = c;

        GameObject boss = Make("Boss", 6, 0);
        boss.tag = "Enemy";
        Art(boss, 3, 4);
        // describe reads this Animator's State integer, which stays 0 (Idle) until something sets
        // it.
        boss.AddComponent<Animator>();
        Body2D(boss, 0, true);
        Box2D(boss, 3, 4);
        Enemy5 e = boss.AddComponent<Enemy5>();
        e.projectile = Projectile("EnemyProjectile", 6, 5, 4);
        e.redGlobe = Make("RedGlobe", 0, 0, boss.transform);
        e.shield = Make("Shield", 0, 0, boss.transform);
        // Globe and shield both start hidden; describe calls the shield up only while it is
        // active.
        e.redGlobe.SetActive(false);
        e.shield.SetActive(false);
        e.firesToExhaust = 3;
        e.fireInterval = 2;
        e.exhaustDuration = 4;
        e.chargeDuration = 1;
        e.fireDuration = 1;
        e.hurtDuration = 1;
        e.hp = 3;
        e.attackSFX = Sfx("attack");
        e.hitSFX = Sfx("hit");
        e.shieldSFX = Sfx("shield");

        // Three Star5 triggers are made at the origin with no parent; the array is kept only for
        // describe, which reports them in screen coordinates.
        GameObject[] stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            stars[i] = new GameObject("Star" + i);
            Art(stars[i], 1, 1);
            Box2D(stars[i], 1, 1);
            stars[i].AddComponent<Star5>();
        }
        // Placeholder {5}, the manager's selected base, is printed after "at base" even though it
        // is last in the argument list.
        describe = () => Show(h, her.transform) + string.Format(CultureInfo.InvariantCulture, " | flash {0} | boss {1} at base {5} hp {2} shield {3} | stars at{4}",
            flash.activeSelf ? "on" : "off", (BossState)boss.GetComponent<Animator>().GetInteger("State"), e.hp, e.shield.activeSelf ? "up" : "down", Viewport(stars), manager.baseSelected);
    }

    /// <summary>
    /// Names for the Animator's State integer, in order from 0 Idle to 4 Hurt; an integer outside 0
    /// to 4 prints as the bare number.
    /// </summary>
    enum BossState { Idle, Charging, Firing, Exhausted, Hurt }

    /// <summary>A projectile with its speed entries: Reset picks entry 0, 1 or 2.</summary>
    static GameObject Projectile(string tag, params float[] speed)
    {
        // Named and tagged alike, a trigger with gravity 0, and inactive from the start.
        GameObject go = new GameObject(tag);
        go.tag = tag;
        Art(go, 0.8f, 0.8f);
        Body2D(go, 0, false);
        Box2D(go, 0.8f, 0.8f);
        go.AddComponent<Projectile5>().speed = speed;
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each object's screen position in parentheses, with a leading space, e.g. " (0.50 0.50)" for
    /// an object at the camera's centre.
    /// </summary>
    static string Viewport(GameObject[] objects)
    {
        string list = "";
        foreach (GameObject go in objects) list += " (" + Viewport(go.transform.position) + ")";
        return list;
    }

    /// <summary>Where a world point is on screen, as the touch command takes it: "X Y", 0 to 1.</summary>
    public static string Viewport(Vector3 world)
    {
        // Needs a main camera. The offset from it is divided by the half-height, and by
        // half-height times aspect for x, mapping -1..1 to 0..1. In level 5 (size 5, 1024 by 576,
        // half-width about 8.89), a point 8.89 right of the camera gives "1.00 0.50". The touch
        // command scales these back by Screen width and height, which ScreenToWorldPoint inverts.
        Camera cam = Camera.main;
        Vector3 p = world - cam.transform.position;
        return string.Format(CultureInfo.InvariantCulture, "{0:F2} {1:F2}", (p.x / (cam.orthographicSize * cam.aspect) + 1) / 2, (p.y / cam.orthographicSize + 1) / 2);
    }
}
