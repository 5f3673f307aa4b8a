/*
 * Restarts the match when any listed player presses their Start button. It finds the object with
 * the game-state tag and calls its RestartGame. RestartGame is public, so it can also be called
 * directly.
 */
using Assets.Scripts.Enums;
using Assets.Scripts.GameControl;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class RestartButtonController : MonoBehaviour
{
    /// <summary>
    /// Set on the first press, so later frames skip input and a restart is requested only once.
    /// </summary>
    private bool _FinishedWithUpdateCycle;
    public List<InputCollection> InputCollections = new List<InputCollection>();

    private void Update()
    {
        if (_FinishedWithUpdateCycle)
            return;

        foreach (var inputCollection in InputCollections)
        {
            if (CrossPlatformInputManager.GetButtonDown(inputCollection.Start.ToString()))
            {
                _FinishedWithUpdateCycle = true;
                RestartGame();
                break;
            }
        }
    }

    public void RestartGame()
    {
        var gameState = GameObject.FindGameObjectWithTag(TagStrings.GameStateController).GetComponent<GameStateController>();
        gameState.RestartGame();
    }
}
