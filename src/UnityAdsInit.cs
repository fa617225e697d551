/*
 * Initializes Unity Ads with gameId at startup only when the id is non-empty, the platform is
 * supported and the SDK is not yet initialized; otherwise it logs which check stopped it.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsInit : MonoBehaviour
{
    public string gameId;

    void Start()
    {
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
