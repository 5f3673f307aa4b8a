// Plays the engine's part: loads the arena, runs frames at a steady pace and plays a match through the
// input stand-in, printing what the scripts did.
using System;
using System.Linq;
using System.Threading;
using Assets.Scripts;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using static UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager;

// Load builds the scene at once; the first frame then runs each active component's Start before
// FixedUpdate and Update.
Arena.Load();
Frames(1);
PrintFighters();

var input = Arena.Inputs[0];
var player1 = Arena.Fighters[0].GetComponent<ThirdPersonCharacter>();
SetAxis(input.Horizontal.ToString(), 1);
// A press counts as down only in the frame it was stamped with, so the next frame sees it; it
// stays held until SetButtonUp.
SetButtonDown(input.Walk.ToString());
Frames(2);
Console.WriteLine($"Player1 walks to {player1.transform.position}");
// Axis and walk are cleared so player 1 stops moving in later frames.
SetAxis(input.Horizontal.ToString(), 0);
SetButtonUp(input.Walk.ToString());
SetButtonDown(input.Crouch.ToString());
Frames(1);
Console.WriteLine($"Player1 crouching: {player1.Crouching}");
SetButtonUp(input.Crouch.ToString());
SetButtonDown(input.Jump.ToString());
SetButtonDown(input.Attack.ToString());
Frames(2);
Console.WriteLine($"Player1 jumping: {player1.Jumping}, crouching: {player1.Crouching}, triggers: {string.Join(", ", player1.GetComponent<Animator>().Triggers)}");

GameObject effect = null;
// Fighters 1 and 2 only; each trap hit costs 10 health, so each takes ten hits.
foreach (var fighter in Arena.Fighters.Skip(1).Take(2))
{
    var health = fighter.GetComponent<HealthController>();
    while (!health.IsDead)
    {
        Arena.Trap.SendMessage("OnTriggerEnter", fighter.GetComponent<Collider>());
        Arena.HitSounds.PlayRandom(Arena.Trap.GetComponent<AudioSource>());
        effect = Arena.HitEffect();
        Frames(1);
        Console.WriteLine($"{fighter.name} health {health.Health}, velocity {fighter.GetComponent<Rigidbody>().velocity}");
    }
}
Console.WriteLine($"Trap sounds: {string.Join(", ", Arena.Trap.GetComponent<AudioSource>().Played.Select(c => c.name))}");

// The winner text counts as shown only once its panel is active too, which the tests expect about
// five seconds after the last death.
while (!Arena.WinnerText.gameObject.activeInHierarchy)
    Frames(1);
Console.WriteLine($"Hit effects gone: {effect == null}");
Console.WriteLine(Arena.WinnerText.text);
Console.Write(Arena.RankingText.text);
while (!Arena.RestartButton.gameObject.activeInHierarchy)
    Frames(1);
Console.WriteLine("Restart button shows; Player2 presses Start");
SetButtonDown(Arena.Inputs[1].Start.ToString());
Frames(2);
Console.WriteLine($"Arena reloaded, winner panel shows: {Arena.Panel.activeSelf}");
PrintFighters();

// The 20 ms sleep lets wall-clock timers, such as particle lifetimes and the end-of-match delays,
// advance between frames.
void Frames(int count)
{
    for (var i = 0; i < count; i++)
    {
        Engine.RunFrame();
        Thread.Sleep(20);
    }
}

void PrintFighters()
{
    foreach (var fighter in Arena.Fighters.Where(f => f.activeSelf))
        Console.WriteLine($"{fighter.name} holds {fighter.GetComponentInChildren<WeaponController>().WeaponObject.name}, health {fighter.GetComponent<HealthController>().Health}");
}
