// Plays the engine's part: builds the arena scene in code, with blank placeholder objects for art.
using System;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Enums;
using Assets.Scripts.GameControl;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Key Build is registered under and the scene's name; RestartGame reloads by the active scene's
/// name, so a restart reruns Build.
/// </summary>
public static class Arena
{
    public const string Name = "Arena";
    /// <summary>
    /// Build refills these fields, so after a reload they hold the new objects and older references
    /// compare equal to null.
    /// </summary>
    public static GameObject[] Fighters;
    public static InputCollection[] Inputs;
    public static GameObject Trap;
    public static AudioCollection HitSounds;
    public static GameObject Panel;
    public static Text WinnerText, RankingText;
    public static RestartButtonController RestartButton;

    public static void Load()
    {
        // Registration must come first because LoadScene calls the builder stored under the name;
        // registering again replaces it, as one test does to count loads.
        SceneManager.Register(Name, Build);
        SceneManager.LoadScene(Name);
    }

    public static void Build()
    {
        // Tagged MainCamera so Camera.main finds it; forward (1, -1, 0) looks down along +x.
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.forward = new Vector3(1, -1, 0);
        // One blank prefab per WeaponType, named after its value and shared by all fighters; the
        // tests expect equipped clones at this local offset.
        var weapons = Enum.GetValues<WeaponType>().Select(w => new WeaponSelectionOption { Weapon = w, Prefab = new GameObject(w.ToString()) }).ToArray();
        foreach (var weapon in weapons)
            weapon.Prefab.transform.localPosition = new Vector3(0, 1, 0.5f);

        Fighters = new GameObject[4];
        Inputs = new InputCollection[4];
        foreach (var slot in Enum.GetValues<PlayerSlot>())
        {
            // Slot 0 gets input value 0 and trigger 4; slots 1, 2, 3 get values 2, 3, 4 and
            // triggers 1, 2, 3; the host sets input under each value's name.
            int i = (int)slot, n = i == 0 ? 0 : i + 1, trigger = i == 0 ? 4 : i;
            Inputs[i] = new InputCollection
            {
                Horizontal = (InputHorizontal)n, Vertical = (InputVertical)n,
                LeftTrigger = (InputLeftTrigger)trigger, RightTrigger = (InputRightTrigger)trigger,
                Jump = (InputJump)n, Attack = (InputAttack)n, Crouch = (InputCrouch)n, Walk = (InputWalk)n, Start = (InputStart)n
            };
            var fighter = Fighters[i] = new GameObject(slot.ToString());
            // Inactive while components are added, so Awake waits until inputs, weapon and weapon
            // list are set; the SetActive below wakes it.
            fighter.SetActive(false);
            // x = 3i + 3 puts the fighters at 3, 6, 9 and 12.
            fighter.transform.position = new Vector3(3 * i + 3, 0, 0);
            fighter.AddComponent<Animator>();
            fighter.AddComponent<Rigidbody>();
            fighter.AddComponent<Collider>();
            fighter.AddComponent<HealthController>();
            var control = fighter.AddComponent<ThirdPersonCustomUserControl>();
            control.InputCollection = Inputs[i];
            // i % 3 gives 0, 1, 2, 0; the tests expect fighters 0 to 2 to hold Gladius, Club and
            // Scythe.
            control.EquippedWeapon = (WeaponType)(i % 3);
            var weaponController = Child(fighter, "WeaponHolder").AddComponent<WeaponController>();
            weaponController.Weapons = weapons;
            weaponController.DefaultWeapon = WeaponType.Club;
            // Slot 3 stays inactive, so frames skip it and the host lists three fighters.
            fighter.SetActive(i < 3);
        }

        Trap = new GameObject("SpikeTrap");
        Trap.AddComponent<Collider>();
        Trap.AddComponent<SpikeTrap>();
        Trap.AddComponent<AudioSource>();
        HitSounds = new AudioCollection { Clips = new[] { "Clang", "Crunch", "Thud" }.Select(n => new AudioClip { name = n }).ToArray() };

        Panel = Child(new GameObject("Canvas"), "WinnerPanel");
        WinnerText = Child(Panel, "WinnerText", TagStrings.WinningUIDisplay).AddComponent<Text>();
        RankingText = Child(Panel, "RankingText", TagStrings.WinningDamageRankingUIDisplay).AddComponent<Text>();
        var button = Child(Panel, "RestartButton");
        button.AddComponent<Button>();
        RestartButton = button.AddComponent<RestartButtonController>();
        RestartButton.InputCollections = Inputs.ToList();

        var scoring = new GameObject("MatchScoring").AddComponent<MatchScoringSystemController>();
        // Set here, before any frame, because GameStateController's Start calls Initialize on it.
        new GameObject("GameState") { tag = TagStrings.GameStateController }.AddComponent<GameStateController>().MatchScoringSystemController = scoring;
    }

    public static GameObject HitEffect()
    {
        var effect = new GameObject("HitEffect");
        effect.AddComponent<ParticleSystem>().Duration = 0.5f;
        effect.AddComponent<SelfDestructingParticles>();
        return effect;
    }

    /// <summary>
    /// Made as a root, then moved under the parent; worldPositionStays false keeps its local
    /// position at zero.
    /// </summary>
    private static GameObject Child(GameObject parent, string name, string tag = "Untagged")
    {
        var child = new GameObject(name) { tag = tag };
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
