/*
 * Holds one artifact's display data (name, sprite, description) and the prefab that Inventory
 * instantiates the first time the artifact is added.
 */
using UnityEngine;

/**
 * This is all artifacts parameters.
 */
[CreateAssetMenu(fileName = "Artifact")]
public class ArtifactObject : ScriptableObject
{
    [SerializeField] 
    private string _name;
    
    [SerializeField]
    private Sprite _image;
    
    [SerializeField]
    private string _discription;
    
    [SerializeField]
    private GameObject _prefab;

    public string name => _name;
    public Sprite image => _image;
    public string discription => _discription;
    public GameObject prefab => _prefab;
}
