/*
 * Initializes its assigned scoring controller on first Start, and restarts by reloading the active
 * scene under its own name, rebuilding everything.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.GameControl
{
    public class GameStateController : MonoBehaviour
    {
        public MatchScoringSystemController MatchScoringSystemController;

        /// <summary>
        /// Throws if the field is unset; Arena.Build assigns it before any frame runs.
        /// </summary>
        private void Start()
        {
            MatchScoringSystemController.Initialize();
        }

        public void RestartGame()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }
}
