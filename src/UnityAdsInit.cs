using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInit : MonoBehaviour
{
    public string gameId;

    /// <summary>
    /// Initialize is called once before these checks, so the checks below see the state after that
    /// call.
    /// </summary>
    void Start()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(gameId);
        }

        // An empty gameId is only logged here; the call above has already been made with it.
        if (string.IsNullOrEmpty(gameId))
        {
            Debug.LogError("Failed to initialize Unity Ads. Game ID is null or empty.");
        }
        else if (!Advertisement.isSupported)
        {
            Debug.LogWarning("Unable to initialize Unity Ads. Platform not supported.");
        }
        else if (Advertisement.isInitialized)
        {
            Debug.Log("Unity Ads is already initialized.");
        }
        else
        {
            Advertisement.Initialize(gameId);
        }
    }
}
