using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the run's score, which EnemyManager reads to raise the wave, and shows it on the HUD.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public Text scoreText;
    [HideInInspector] public int currentScore;

    /// <summary>
    /// Called once by each enemy on its death; type names the kind of enemy.
    /// </summary>
    public void UpdateScore(string type, int points)
    {
        currentScore += points;
        scoreText.text = currentScore.ToString();
    }
}
