/*
 * Checks the example scene end to end through its text reports. The constructor rebuilds the scene
 * before every test, since xUnit makes a new instance for each. Play sends idle input with the
 * mouse at (400, 599) and an optional fire flag, and Monster adds an active copy of the spawner's
 * monster template at a given z.
 */
using UnityEngine;
using Xunit;

// Through example/; a mouse at y 599 misses the ground.
public class GameTests
{
    public GameTests() => Program.Build();

    static string Play(float seconds, int fire = 0) => Program.Play($"0 0 400 599 {fire} {seconds}");

    static void Monster(float z) => Object.Instantiate(Object.FindObjectsOfType<MonsterGenerator>()[0].monster, new Vector3(0, 0, z), Quaternion.identity);

    [Fact]
    public void Move() => Assert.Contains("player (3.54, 0.00, 3.54) facing (1.00, 0.00, -0.06) Run", Program.Play("1 1 700 300 0 1"));

    [Fact]
    public void Aim()
    {
        Assert.Contains("facing (1.00, 0.00, 0.00)", Program.Play("0 0 700 300 0 0.1"));
        Assert.Contains("facing (1.00, 0.00, 0.00)", Play(0.1f));
    }

    [Fact]
    public void Shoot()
    {
        // 0.52 s is 26 frames; two bullets are out, one still at the origin.
        Assert.EndsWith("SpeedyFire\n  bullet (0.00, 0.00, 2.60)\n  bullet (0.00, 0.00, 0.00)\n", Play(0.52f, 1));
        Assert.NotNull(GameObject.Find("FireEffect"));
        Play(0.02f);
        Assert.Null(GameObject.Find("FireEffect"));
    }

    [Fact]
    public void BulletFlight()
    {
        Program.Play("0 0 700 300 1 0.26");
        // At speed 10, 1.9 s puts a bullet fired along x at 19 on x.
        Assert.Contains("bullet (19.00, 0.00, 0.00)", Play(1.9f));
        Assert.DoesNotContain("bullet", Play(0.2f));
    }

    [Fact]
    public void BulletHit()
    {
        Play(0.26f, 1);
        Assert.DoesNotContain("bullet", Play(1.5f));
        Monster(3);
        Play(0.26f, 1);
        // One hit costs 10 of the monster's 30 hp.
        Assert.Contains("hp 20", Play(0.3f));
        Assert.NotNull(GameObject.Find("HitEffect"));
    }

    [Fact]
    public void MonsterAI()
    {
        Monster(3);
        Monster(-20);
        var report = Play(1.1f);
        Assert.Contains("monster (0.00, 0.00, 1.96) hp 30 Attack", report);
        Assert.EndsWith("hp 30 Move\n", report);
    }

    [Fact]
    public void Death()
    {
        var log = new System.IO.StringWriter();
        System.Console.SetOut(log);
        Monster(3);
        Play(1, 1);
        // Debug.Log writes to the console, so redirecting it captures the monster's log lines.
        Assert.EndsWith("monster_hp_rest: 0\n사망\n", log.ToString());
        Assert.NotNull(GameObject.Find("Explosion"));
        Assert.Contains("hp 0", Play(0.3f));
        Assert.DoesNotContain("monster", Play(0.2f));
    }

    [Fact]
    public void Spawning()
    {
        // The first monster appears at the fire point z = 6 one frame after 4 s, and a second 3 s
        // after that.
        Assert.DoesNotContain("monster", Play(4));
        Assert.Contains("monster (0.00, 0.00, 6.00) hp 30", Play(0.02f));
        Assert.Single(Play(2.98f).Split("monster")[1..]);
        Assert.Equal(2, Play(0.02f).Split("monster")[1..].Length);
    }

    [Fact]
    public void CameraFollows()
    {
        Play(0.02f);
        Assert.Equal("(0.00, 6.00, -10.00)", Camera.main.transform.position.ToString());
        Program.Play("1 0 400 599 0 1");
        Play(1);
        // After the player moves 5 on x, the idle second lets the camera reach the player plus its
        // (0, 6, -10) offset.
        Assert.Equal("(5.00, 6.00, -10.00)", Camera.main.transform.position.ToString());
    }
}
