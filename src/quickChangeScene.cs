using UnityEngine;
using UnityEngine.SceneManagement;
using Rewired;

/// <summary>
/// Title-screen helper: any button from player 0 loads scene 1.
/// </summary>
public class quickChangeScene : MonoBehaviour
{
    Player player;
    // Start is called before the first frame update
    void Start()
    {
        player = ReInput.players.GetPlayer(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (player.GetAnyButton())
        {
            SceneManager.LoadScene(1);
        }
    }
}
