/*
 * Sets up a small shooter scene and drives it from text. Build resets the engine loop and creates
 * the player, inactive bullet and monster templates for their generators, a follow camera and a
 * wall. Play turns one input line into input state, runs whole frames and returns a text report.
 * Main builds once, then plays each standard input line on the same scene, so state carries from
 * line to line.
 */
using UnityEngine;

// Does the engine's part: builds the scene and plays input lines.
public static class Program
{
    public static void Build()
    {
        // Clears the scene, pending repeats and clock, so each call, such as one per test, starts
        // from an empty scene at time 0.
        PlayerLoop.Reset();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Animator>();
        player.AddComponent<Collider>();
        var move = player.AddComponent<PlayerMoveController>();
        move.moveSpeed = 5;
        move.shootDelaySpeed = 0.25f;
        move.fireEffect = Placeholder("FireEffect");

        var bullet = Placeholder("Bullet");
        bullet.AddComponent<Collider>().radius = 0.2f;
        bullet.AddComponent<BulletController>().speed = 10;
        bullet.AddComponent<bulletCollision>().fireEffect = Placeholder("HitEffect");
        var generator = new GameObject("BulletGenerator").AddComponent<BulletGenerator>();
        generator.muzzle = player.transform;
        generator.bullet = bullet;

        var monster = Placeholder("Monster");
        monster.tag = "Monster";
        monster.AddComponent<Animator>();
        monster.AddComponent<Collider>();
        var ai = monster.AddComponent<CMonsterController>();
        ai.explosion = Placeholder("Explosion");
        ai.moveSpeed = 2;
        ai.hp = 30;
        var spawner = new GameObject("MonsterGenerator").AddComponent<MonsterGenerator>();
        spawner.monster = monster;
        spawner.fire = new GameObject("Fire");
        spawner.fire.transform.position = new Vector3(0, 0, 6);
        spawner.spawnSpeed = 3;

        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CFollowCamera>();
        follow._target = player.transform;
        follow._offset = new Vector3(0, 6, -10);
        follow._smooth = 5;
        // The camera still sits at the origin, so it faces along (0, -6, 10), the way from its
        // follow offset back to the player's start.
        camera.transform.LookAt(new Vector3(0, -6, 10));

        var wall = new GameObject("Wall") { tag = "Background" };
        wall.transform.position = new Vector3(0, 0, 15);
        wall.AddComponent<Collider>().radius = 3;
    }

    /// <summary>
    /// Templates start inactive, so the frame loop, Find and the report skip them until copies are
    /// made.
    /// </summary>
    static GameObject Placeholder(string name) => new(name) { activeSelf = false };

    // Plays one input line and reports the scene.
    public static string Play(string line)
    {
        // Needs six numbers split by single spaces: horizontal, vertical, mouse x, mouse y, fire
        // flag and seconds; fewer throw.
        var v = System.Array.ConvertAll(line.Split(' '), float.Parse);
        Input.horizontal = v[0];
        Input.vertical = v[1];
        Input.mousePosition = new Vector3(v[2], v[3], 0);
        Input.leftButton = v[4] == 1;
        // Seconds become whole 0.02 s frames: 0.26 gives 13, and anything under half a frame runs
        // none.
        for (var frames = System.Math.Round(v[5] / Time.deltaTime); frames > 0; frames--) PlayerLoop.Frame();
        var player = GameObject.FindWithTag("Player").transform;
        var report = $"t={Time.time:F2} player {player.position} facing {player.rotation.forward} {player.GetComponent<Animator>().state}\n";
        // Only active objects count, so the inactive templates never show here.
        foreach (var b in Object.FindObjectsOfType<BulletController>()) report += $"  bullet {b.transform.position}\n";
        foreach (var m in Object.FindObjectsOfType<CMonsterController>()) report += $"  monster {m.transform.position} hp {m.hp} {m.GetComponent<Animator>().state}\n";
        return report;
    }

    static void Main()
    {
        Build();
        for (string line; (line = System.Console.ReadLine()) != null;) System.Console.Write(Play(line));
    }
}
