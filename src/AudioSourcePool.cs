using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds SE AudioSources made up front and grows past poolSize on demand.
/// </summary>
public class AudioSourcePool : MonoBehaviour
{
    [SerializeField]
    private int poolSize = 8;

    [SerializeField]
    private AudioSource sourcePrefab;

    /// <summary>
    /// Sources are never removed, so emergency sources stay in the pool for reuse.
    /// </summary>
    private readonly List<AudioSource> pool
        = new List<AudioSource>();

    private void Awake()
    {
        // Create AudioSources
        for (int i = 0; i < poolSize; i++)
        {
            // Create AudioSource GameObject
            var obj = new GameObject(
                $"AudioSource_{i}"
            );

            // Set as child of this object
            obj.transform.SetParent(transform);

            // Add AudioSource component
            var source =
                obj.AddComponent<AudioSource>();

            // Disable automatic playback on start
            source.playOnAwake = false;

            // Add AudioSource to pool
            pool.Add(source);
        }
    }

    /// <summary>
    /// Returns the first idle source; with all 8 busy, a ninth is instantiated from sourcePrefab.
    /// </summary>
    public AudioSource Get()
    {
        // Reuse an inactive source first
        foreach (var source in pool)
        {
            if (!source.isPlaying)
            {
                return source;
            }
        }

        // If all sources are active,
        // create an emergency additional source
        var extra =
            Instantiate(
                sourcePrefab,
                transform
            );

        extra.playOnAwake = false;

        pool.Add(extra);

        return extra;
    }

    public void StopAll()
    {
        foreach (var source in pool)
        {
            // Stops sources in place; they become available at once because Get only checks
            // isPlaying.
            source.Stop();
        }
    }
}
