using System;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts;
using Assets.Scripts.Enums;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

// One class, so the tests run one at a time on the stand-in's static scene.
public class JobTests
{
    public JobTests()
    {
        // Build runs at once but no frame yet, so Awake has run on active objects and Start on
        // none.
        Arena.Load();
    }

    [Fact]
    public void FightersHoldTheirChosenWeapons()
    {
        Engine.RunFrame();
        var held = Arena.Fighters.Take(3).Select(f => f.GetComponentInChildren<WeaponController>().WeaponObject.name);
        Assert.Equal(new[] { "Gladius(Clone)", "Club(Clone)", "Scythe(Clone)" }, held);
    }

    [Fact]
    public void EquippingReplacesTheWeaponObject()
    {
        var weapons = Arena.Fighters[0].GetComponentInChildren<WeaponController>();
        var old = weapons.WeaponObject;
        // Equipping swaps objects at once, with no frame: the old clone is destroyed and the new
        // one sits under the holder at the prefab's offset.
        weapons.Equipped = WeaponType.Scythe;
        Assert.True(old == null);
        Assert.Equal("Scythe(Clone)", weapons.WeaponObject.name);
        Assert.Same(weapons.transform, weapons.WeaponObject.transform.parent);
        Assert.Equal(new Vector3(0, 1, 0.5f), weapons.WeaponObject.transform.localPosition);

        weapons.Weapons = weapons.Weapons.Take(1).ToArray();
        weapons.Equipped = WeaponType.Club;
        Assert.True(weapons.WeaponObject == null);
        Assert.Equal(WeaponType.Club, weapons.Equipped);
        weapons.Weapons = new[] { weapons.Weapons[0], weapons.Weapons[0] };
        Assert.Throws<InvalidOperationException>(() => weapons.Equipped = WeaponType.Gladius);

        // Activating fighter 3 wakes it and its holder, which then holds a Club clone; destroying
        // the holder destroys its children, so the clone compares equal to null.
        Arena.Fighters[3].SetActive(true);
        var weapon = Arena.Fighters[3].GetComponentInChildren<WeaponController>().WeaponObject;
        Assert.Equal("Club(Clone)", weapon.name);
        GameObject.Destroy(weapon.transform.parent.gameObject);
        Assert.True(weapon == null);
    }

    [Fact]
    public void FighterFollowsItsPlayersInputs()
    {
        var character = Arena.Fighters[1].GetComponent<ThirdPersonCharacter>();
        var start = character.transform.position;
        var player1Start = Arena.Fighters[0].transform.position;
        // Slot 1 reads the inputs whose names end in Joystick2, value 2 in Arena.Build.
        SetAxis("VerticalJoystick2", 1);
        SetButtonDown("WalkJoystick2");
        SetButtonDown("CrouchJoystick2");
        SetButtonDown("JumpJoystick2");
        SetButtonDown("AttackJoystick2");
        var jumps = 0;
        // Crouch is held, so it shows every frame; jump and attack were pressed once, so only the
        // first frame sees them.
        for (var i = 0; i < 3; i++)
        {
            Engine.RunFrame();
            Assert.True(character.Crouching);
            jumps += character.Jumping ? 1 : 0;
        }
        // The camera looks down along x, so forward is x; walking halves each of the three steps.
        Assert.Equal(start + new Vector3(1.5f, 0, 0), character.transform.position);
        Assert.Equal(player1Start, Arena.Fighters[0].transform.position);
        Assert.Equal(1, jumps);
        Assert.Equal(new[] { "Attack" }, character.GetComponent<Animator>().Triggers);

        SetButtonUp("CrouchJoystick2");
        Engine.RunFrame();
        Assert.False(character.Crouching);

        // With controller input off, neither the held axis nor a fresh attack press has any
        // effect.
        character.GetComponent<ThirdPersonCustomUserControl>().ControllerInputEnabled = false;
        var stopped = character.transform.position;
        SetButtonDown("AttackJoystick2");
        Engine.RunFrame();
        Assert.Equal(stopped, character.transform.position);
        Assert.Single(character.GetComponent<Animator>().Triggers);
        SetAxis("VerticalJoystick2", 0);
    }

    [Fact]
    public void WithoutMainCameraFighterMovesAlongWorldAxesWithWarning()
    {
        // Camera.main finds nothing once the camera is destroyed; the next frame prints a warning
        // containing "no main camera".
        GameObject.Destroy(Camera.main.gameObject);
        Assert.Contains("no main camera", Log(Engine.RunFrame));
        var character = Arena.Fighters[0].transform;
        var start = character.position;
        // "Horizontal" is slot 0's axis, value 0; without a camera one frame of full input moves
        // exactly one unit along world x.
        SetAxis("Horizontal", 1);
        Engine.RunFrame();
        SetAxis("Horizontal", 0);
        Assert.Equal(start + Vector3.right, character.position);
    }

    [Fact]
    public void SpikeTrapHurtsAndThrowsFighters()
    {
        var fighter = Arena.Fighters[1];
        var health = Health(1);
        Assert.Equal("HIT!", Log(() => Arena.Trap.SendMessage("OnTriggerEnter", fighter.GetComponent<Collider>())).Trim());
        Assert.Equal(90, health.Health);
        // Velocity is (point (0, 5, 0) minus fighter position) times 0.7: fighter 1 at (6, 0, 0)
        // gets (-4.2, 3.5, 0).
        Assert.Equal((new Vector3(0, 5, 0) - fighter.transform.position) * 0.7f, fighter.GetComponent<Rigidbody>().velocity);
        Assert.False(health.IsDead);
        health.Damage(90);
        Assert.True(health.IsDead);

        var wall = new GameObject("Wall").AddComponent<Collider>();
        Assert.Empty(Log(() => Arena.Trap.SendMessage("OnTriggerEnter", wall)));
    }

    [Fact]
    public void MatchEndsWithWinnerRankingAndRestartButton()
    {
        Engine.RunFrame();
        Assert.DoesNotContain(true, new[] { Arena.Panel, Arena.WinnerText.gameObject, Arena.RankingText.gameObject, Arena.RestartButton.gameObject }.Select(g => g.activeSelf));
        // Only fighter 0 survives and fighter 3, inactive, is left out; of 120 total damage, 90 is
        // 75%, 30 is 25%, 0 is 0%.
        Health(0).TotalDamageDone = 30;
        Health(1).TotalDamageDone = 90;
        Health(1).Damage(100);
        Health(2).Damage(100);
        // The panel stays hidden 4.5 s after the deaths and shows within a second more.
        RunFor(4.5);
        Assert.False(Arena.Panel.activeSelf);
        RunFor(1);
        Assert.True(Arena.WinnerText.gameObject.activeInHierarchy && Arena.RankingText.gameObject.activeInHierarchy);
        Assert.Equal("WINNER IS Player1!!!", Arena.WinnerText.text);
        Assert.Equal("Player2: Total Damage 90: 75%\nPlayer1: Total Damage 30: 25%\nPlayer3: Total Damage 0: 0%\n", Arena.RankingText.text);
        // The restart button shows between 19.5 s and 21 s after the deaths.
        RunFor(14);
        Assert.False(Arena.RestartButton.gameObject.activeSelf);
        RunFor(1.5);
        Assert.True(Arena.RestartButton.gameObject.activeInHierarchy);
    }

    [Fact]
    public void ScoringWaitsForItsStartAndRanksTheDead()
    {
        // With the game state object inactive its Start never runs, so scoring is never
        // initialized and no winner shows.
        GameObject.FindGameObjectWithTag(TagStrings.GameStateController).SetActive(false);
        KillAll();
        RunFor(5.5);
        Assert.False(Arena.WinnerText.gameObject.activeInHierarchy);

        Arena.Load();
        // All dead with no damage: Player1 wins and three zero lines appear, one per active
        // fighter.
        KillAll();
        RunFor(5.5);
        Assert.Equal("WINNER IS Player1!!!", Arena.WinnerText.text);
        Assert.Equal(3, Arena.RankingText.text.Split("Total Damage 0: 0%").Length - 1);

        Arena.Load();
        Health(2).TotalDamageDone = 10;
        KillAll();
        RunFor(5.5);
        Assert.Equal("WINNER IS Player3!!!", Arena.WinnerText.text);
    }

    [Fact]
    public void StartButtonOrClickReloadsTheArenaOnce()
    {
        var loads = 0;
        SceneManager.Register(Arena.Name, () => { loads++; Arena.Build(); });
        var start = Arena.Inputs.Take(2).Select(i => i.Start.ToString()).ToArray();
        Engine.RunFrame();
        SetButtonDown(start[1]);
        Engine.RunFrame();
        Assert.Equal(0, loads);

        var old = Arena.Fighters[1];
        Health(1).Damage(50);
        // Panel and button are shown by hand; both players press Start, yet two frames bring only
        // one reload.
        Arena.Panel.SetActive(true);
        Arena.RestartButton.gameObject.SetActive(true);
        SetButtonDown(start[0]);
        SetButtonDown(start[1]);
        Engine.RunFrame();
        Engine.RunFrame();
        Assert.Equal(1, loads);
        // The reload destroyed the old scene's objects, and all four new fighters start at 100.
        Assert.True(old == null);
        Assert.All(Enumerable.Range(0, 4), i => Assert.Equal(100, Health(i).Health));
        Assert.False(Arena.Panel.activeSelf);

        Arena.RestartButton.RestartGame();
        Assert.Equal(2, loads);
    }

    [Fact]
    public void PlayRandomPlaysEachClipAtRandom()
    {
        var source = Arena.Trap.GetComponent<AudioSource>();
        // If picks are uniform, 60 plays miss a given clip with chance (2/3)^60, about 3e-11, so
        // all three clips appear.
        for (var i = 0; i < 60; i++)
            Arena.HitSounds.PlayRandom(source);
        Assert.Equal(Arena.HitSounds.Clips.OrderBy(c => c.name), source.Played.Distinct().OrderBy(c => c.name));
        Assert.Throws<IndexOutOfRangeException>(() => new AudioCollection { Clips = new AudioClip[0] }.PlayRandom(source));
    }

    [Fact]
    public void EffectRemovesItselfOnceItsParticlesDie()
    {
        // The effect outlives one frame and is gone 0.6 s later, past its 0.5 s duration.
        var effect = Arena.HitEffect();
        Engine.RunFrame();
        Assert.False(effect == null);
        RunFor(0.6);
        Assert.True(effect == null);
    }

    private static HealthController Health(int fighter)
    {
        return Arena.Fighters[fighter].GetComponent<HealthController>();
    }

    private static void KillAll()
    {
        for (var i = 0; i < 4; i++)
            Health(i).Damage(100);
    }

    private static void RunFor(double seconds)
    {
        var end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            Engine.RunFrame();
            Thread.Sleep(20);
        }
    }

    private static string Log(Action action)
    {
        var console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        action();
        Console.SetOut(console);
        return log.ToString();
    }
}
