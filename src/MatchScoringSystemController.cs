/*
 * Runs the end-of-match display. Start collects the tagged winner and damage-ranking Texts from
 * the scene's root objects, then hides them, the restart button and the panel holding the first
 * winner text. Initialize must then register every active HealthController as a player, because
 * Update does nothing until it has run. When one or no players remain alive, Update waits five
 * seconds, fills in the winner and damage shares, and waits fifteen more before showing the
 * restart button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class MatchScoringSystemController : MonoBehaviour
{
    private Dictionary<GameObject, HealthController> _Players;
    private Dictionary<GameObject, Text> _WinnerTexts;
    private Dictionary<GameObject, Text> _RankText;
    private GameObject _WinnerUIPanel;
    private Button _RestartButton;

    private DateTime _ShowWinnerDateTime;
    private DateTime _ShowRestartButtonDateTime;

    private bool ReadyForUpdates;

    public MatchScoringSystemController()
    {
        _Players = new Dictionary<GameObject, HealthController>();
        _WinnerTexts = new Dictionary<GameObject, Text>();
        _RankText = new Dictionary<GameObject, Text>();

        _ShowWinnerDateTime = DateTime.MinValue;
        _ShowRestartButtonDateTime = DateTime.MinValue;
    }

    private void Start()
    {
        GameObject[] objs = gameObject.scene.GetRootGameObjects();
        foreach (GameObject obj in objs)
        {
            // GetComponentsInChildren also returns the object's own components, so Union drops the
            // copies that GetComponents adds.
            var texts = obj.GetComponents<Text>().Union(obj.GetComponentsInChildren<Text>()).Where(p => p.gameObject.tag == Assets.Scripts.Enums.TagStrings.WinningUIDisplay).ToList();
            foreach (Text text in texts)
            {
                text.gameObject.SetActive(false);
                // Dictionary.Add throws if the same game object is added twice.
                _WinnerTexts.Add(text.gameObject, text);
            }

            texts = obj.GetComponents<Text>().Union(obj.GetComponentsInChildren<Text>()).Where(p => p.gameObject.tag == Assets.Scripts.Enums.TagStrings.WinningDamageRankingUIDisplay).ToList();
            foreach (Text text in texts)
            {
                text.gameObject.SetActive(false);
                _RankText.Add(text.gameObject, text);
            }
        }

        // Throws if no winner text was found. The panel is the parent of whichever entry the
        // dictionary yields first.
        _WinnerUIPanel = _WinnerTexts.First().Key.transform.parent.gameObject;
        _RestartButton = _WinnerUIPanel.GetComponentInChildren<Button>();
        _RestartButton.gameObject.SetActive(false);
        _WinnerUIPanel.SetActive(false);
    }

    public void Initialize()
    {
        GameObject[] objs = gameObject.scene.GetRootGameObjects();

        foreach (GameObject obj in objs)
        {
            var healths = obj.GetComponents<HealthController>().Union(obj.GetComponentsInChildren<HealthController>());
            foreach(HealthController health in healths.Where(p => p.gameObject.activeSelf))
            {
                _Players.Add(health.gameObject, health);
            }
        }

        ReadyForUpdates = true;
    }

    private void Update()
    {
        if (!ReadyForUpdates)
            return;

        int playersAlive = _Players.Values.Where(p => !p.IsDead).Count();
        // MinValue means no countdown has started yet. This check stops the five-second deadline
        // from being pushed back on every frame. It also fires with zero survivors, for example
        // when the last two players die together.
        if (playersAlive <= 1 && _ShowWinnerDateTime == DateTime.MinValue)
        {
            _ShowWinnerDateTime = DateTime.Now.AddSeconds(5);
        }

        if (_ShowWinnerDateTime != DateTime.MinValue && DateTime.Now > _ShowWinnerDateTime)
        {
            // MaxValue marks the results as shown, so this block runs only once.
            _ShowWinnerDateTime = DateTime.MaxValue;
            _ShowRestartButtonDateTime = DateTime.Now.AddSeconds(15);
            _WinnerUIPanel.SetActive(true);

            foreach(var text in _WinnerTexts.Values)
            {
                text.gameObject.SetActive(true);
                // Ordering by !IsDead puts living players first because true sorts above false,
                // and damage breaks ties. For example, a living player with 20 damage beats a dead
                // one with 90, and with no survivors the top damage dealer is named.
                text.text = string.Format("WINNER IS {0}!!!", _Players.OrderByDescending(p => !p.Value.IsDead).ThenByDescending(p => p.Value.TotalDamageDone).FirstOrDefault().Key.name);
            }

            // Single throws unless exactly one ranking text was found.
            var rankText = _RankText.Values.Single();
            rankText.text = string.Empty;

            var totalDamage = _Players.Values.Select(p => p.TotalDamageDone).Sum();

            foreach(var player in _Players.OrderByDescending(p => p.Value.TotalDamageDone))
            {
                // For example, 30 of 120 total damage gives 25. The zero check avoids dividing by
                // zero when nobody dealt damage.
                var percent = totalDamage > 0 ? ((float)player.Value.TotalDamageDone / totalDamage) * 100 : 0f;
                rankText.text += string.Format("{0}: Total Damage {1}: {2}%{3}", player.Key.name, player.Value.TotalDamageDone, percent, Environment.NewLine);
            }
            rankText.gameObject.SetActive(true);
        }

        if (_ShowRestartButtonDateTime != DateTime.MinValue && DateTime.Now > _ShowRestartButtonDateTime)
        {
            _ShowRestartButtonDateTime = DateTime.MaxValue;
            _RestartButton.gameObject.SetActive(true);
        }
    }
}
