/*
 * Build creates a level's objects in code for the index it is given: 0 gives the title, 1 the
 * battle, and any other index the ending. Each new GameObject joins the running level at once.
 * Objects meant only as originals to copy (the enemies, the boss bullet, the barrage marker, the
 * marching soldier and the explosion) are passed to Engine.Prefab, which takes them and their
 * children back out. Script fields are set right after AddComponent, so they are filled before the
 * first frame runs any Start.
 */
using System.Reflection;
using UnityEngine;

// The host's part of the game's scenes, which are not part of the project: each level's objects,
// built in code, with the scripts' public fields wired to prefabs and blank placeholder textures.
public static class Levels
{
    public static void Build(int index)
    {
        // Every index other than 0 and 1 gives the ending, so Build(2) and Build(-1) both make an
        // "Ending" object with FinalGUI.
        if (index == 0) Title();
        else if (index == 1) Battle();
        else new GameObject("Ending").AddComponent<FinalGUI>();
    }

    static void Title()
    {
        var title = new GameObject("Title").AddComponent<RotatingGear>();
        title.gear = Texture("gear", 422, 419);
        title.logo = Texture("logo", 701, 599);
    }

    /// <summary>
    /// The textures are blank. Only the name matters beyond the size, because the GUI stub records
    /// a drawn texture's name as its label, and that label is what look prints.
    /// </summary>
    static Texture2D Texture(string name, int width, int height)
    {
        return new Texture2D(width, height) { name = name };
    }

    static GameObject Place(string name, Vector3 position)
    {
        var o = new GameObject(name);
        o.transform.position = position;
        return o;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static void Battle()
    {
        var hero = new GameObject("character_hero");
        hero.AddComponent<Player>();
        hero.AddComponent<CharacterController>();
        hero.AddComponent<Animation>();
        Place("Main Camera", new Vector3(0, 5, -10)).AddComponent<PlayerCamControls>();
        var hud = new GameObject("GUI").AddComponent<HealthBar>();
        // GetFields with no flags returns public fields only. Each public Texture2D field of
        // HealthBar gets a 1×1 blank named after the field, so a new texture field is filled
        // without any change here.
        foreach (FieldInfo field in typeof(HealthBar).GetFields())
            if (field.FieldType == typeof(Texture2D)) field.SetValue(hud, Texture(field.Name, 1, 1));

        // One explosion original is shared by the barrage marker, the boss's landExplosion and the
        // boss bullet.
        var explosion = Engine.Prefab(new GameObject("explosion"));
        var spawn = new GameObject("EnemySpawn").AddComponent<EnemySpawn>();
        spawn.footSoldier = new GameObject("foot_soldier");
        spawn.footSoldier.AddComponent<Humanoid1AI>();
        spawn.footSoldier.AddComponent<Animation>();
        Engine.Prefab(spawn.footSoldier);
        spawn.enemyDrone = new GameObject("enemy_drone_1");
        var drone = spawn.enemyDrone.AddComponent<EnemyDrone1>();
        spawn.enemyDrone.AddComponent<Animation>();
        // The thrusters are made before the Prefab call on the drone, since Prefab walks only the
        // children that exist when it runs.
        drone.thruster1 = Child(spawn.enemyDrone, "thruster1");
        drone.thruster2 = Child(spawn.enemyDrone, "thruster2");
        drone.thruster3 = Child(spawn.enemyDrone, "thruster3");
        Engine.Prefab(spawn.enemyDrone);

        var boss = Place("Lvl1Boss", new Vector3(0, 0, 100)).AddComponent<Lvl1Boss>();
        boss.gameObject.AddComponent<CharacterController>();
        boss.gameObject.AddComponent<Animation>();
        boss.arcBarrageMarker = new GameObject("arc_barrage_marker");
        boss.arcBarrageMarker.AddComponent<BossBarrageMarker>().explosion = explosion;
        Child(boss.arcBarrageMarker, "markerChild").transform.localScale = new Vector3(3, 1, 3);
        Engine.Prefab(boss.arcBarrageMarker);
        boss.landExplosion = explosion;
        // Prefab returns its argument, so the result can be assigned inline. Adding the bullet's
        // component afterwards still works, because Prefab only takes the object out of the level
        // list.
        boss.aimFireProjectile = Engine.Prefab(new GameObject("boss_bullet"));
        boss.aimFireProjectile.AddComponent<BulletTypeTwo>().explosion = explosion;

        var music = new GameObject("Music").AddComponent<IntroMusic>();
        music.gameObject.AddComponent<AudioSource>();
        music.otherMusic = new GameObject("Level Music");
        music.otherMusic.AddComponent<AudioSource>();

        var loop = Place("Molginar", new Vector3(0, 0, -60)).AddComponent<Molginar>();
        var trigger = loop.gameObject.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        // Overlaps uses half the summed extents. Against a CharacterController (1, 2, 1), this
        // trigger fires when |dx| < 10.5, |dy| < 3 and |dz| < 2.5 from (0, 0, -60).
        trigger.size = new Vector3(20, 4, 4);
        loop.footSoldier = Engine.Prefab(new GameObject("marching_soldier"));
        loop.footSoldier.AddComponent<CharacterController>();
        loop.footSoldier.AddComponent<Animation>();
    }
}
