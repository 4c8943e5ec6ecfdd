/*
 * Keeps the player's artifacts. _artifacts maps each artifact asset to one spawned instance.
 * _activeArtifacts holds the ones bound to the mouse buttons: index 0 is left and index 1 is
 * right. Start loads every artifact asset from Resources, grants the bullet artifact and puts it
 * in the left slot. Adding an asset that is already owned levels up the existing instance instead
 * of spawning another.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * Character inventory.
 */
public class Inventory : MonoBehaviour
{
    [SerializeField] 
    private List<Artifact> _activeArtifacts = new List<Artifact>();
    [SerializeField] 
    private Dictionary<ArtifactObject, Artifact> _artifacts = new Dictionary<ArtifactObject, Artifact>();

    [SerializeField] private ArtifactObject[] _allArtifacts;

    private void Start()
    {
        _allArtifacts = Resources.LoadAll<ArtifactObject>("");
        var artifactObject = Resources.Load<ArtifactObject>("BulletArtifact");
        AddArtifact(artifactObject);
        // Inserting at index 0 makes it the left slot.
        _activeArtifacts.Insert(0, _artifacts[artifactObject]);
    }
    
    /// <summary>
    /// Adds artifact to inventory.
    /// </summary>
    /// <param name="artifact"> Artifact to add. </param>
    public void AddArtifact(ArtifactObject artifact)
    {
        // A duplicate levels up the existing instance instead of adding a second one.
        if (_artifacts.ContainsKey(artifact))
        {
            _artifacts[artifact].LevelUp();
        }
        else
        {
            _artifacts.Add(artifact, Instantiate(artifact.prefab).GetComponent<Artifact>());
        }
    }
    
    /// <summary>
    /// Returns all artifacts.
    /// </summary>
    public Dictionary<ArtifactObject, Artifact> GetArtifacts() => _artifacts;
    
    /// <summary>
    /// Returns right artifact.
    /// </summary>
    /// <returns></returns>
    public Artifact GetRight()
    {
        // The right slot exists only when exactly two artifacts are active; with one active, only
        // GetLeft returns a value.
        if (_activeArtifacts.Count != 2)
            return null;
        return _activeArtifacts[1];
    }
    
    /// <summary>
    /// Returns left artifact.
    /// </summary>
    /// <returns></returns>
    public Artifact GetLeft()
    {
        if (_activeArtifacts.Count < 1)
            return null;
        return _activeArtifacts[0];
    }

    /// <summary>
    /// Activates left artifact.
    /// </summary>
    public void ActivateLeft()
    {
        if (GetLeft() != null)
        {
            GetLeft().Activate();
        }
    }

    /// <summary>
    /// Activates right artifact.
    /// </summary>
    public void ActivateRight()
    {
        if (GetRight() != null)
        {
            GetRight().Activate();
        }
    }
    
    /// <summary>
    /// The asset must already be a key in _artifacts, or the dictionary lookup throws
    /// KeyNotFoundException. If that instance is not active, Remove leaves the list unchanged.
    /// </summary>
    public void DeleteActive(ArtifactObject artifactObject) => _activeArtifacts.Remove(_artifacts[artifactObject]);

    public void AddActive(ArtifactObject artifactObject) => _activeArtifacts.Add(_artifacts[artifactObject]);
    public int ActiveCount() => _activeArtifacts.Count;

    public ArtifactObject[] GetAllArtifacts() => _allArtifacts;

}
