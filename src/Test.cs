using UnityEngine;

public class Test : MonoBehaviour
{
    [SerializeField] private GameObject _gameObject;

    // Update is called once per frame
    private void Update()
    {
    }
}
