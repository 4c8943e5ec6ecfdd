/*
 * This pauses play with a full inventory screen. Opening it rebuilds an icon button for every
 * owned artifact and one for each current left and right active artifact, hides the health and
 * active-artifact HUD, locks the player and sets the time scale to zero. Closing reverses those
 * steps. Clicking an owned icon makes it active while fewer than two are active, and clicking an
 * active icon removes it. Every icon is a GameObject built in code and tracked in one of two lists
 * so that the next opening can destroy it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class InventoryUI : MonoBehaviour
{
    [SerializeField] private Player _playerScript;
    [SerializeField] private Inventory _inventory;
    
    [SerializeField] private GameObject _gridInventory;
    [SerializeField] private GameObject _gridActive;
    
    [SerializeField] private GameObject _inventoryUI;

    [SerializeField] private ActiveArtifactUI _activeArtifactUIScript;
    [SerializeField] private HealthUI _healthUIScript;
    
    [SerializeField] private List<GameObject> _drawnIcons = new List<GameObject>();
    [SerializeField] private List<GameObject> _drawnIconsActive = new List<GameObject>();

    private void Start()
    {
        _playerScript = GameObject.Find("Player").GetComponent<Player>();
        _inventory = GameObject.Find("Player").GetComponent<Inventory>();
        _activeArtifactUIScript = GetComponent<ActiveArtifactUI>();
        _healthUIScript = GetComponent<HealthUI>();
    }

    /// <summary>
    /// This runs before each rebuild, so reopening does not stack a second set of icons on top of
    /// the old ones.
    /// </summary>
    private void ClearIcons()
    {
        for (int i = 0; i < _drawnIcons.Count; i++)
        {
            Destroy(_drawnIcons[i]);
        }
        
        for (int i = 0; i < _drawnIconsActive.Count; i++)
        {
            Destroy(_drawnIconsActive[i]);
        }
        
        // Destroy takes effect at frame end, but the lists are emptied now so the new icons start
        // from empty lists.
        _drawnIcons.Clear();
        _drawnIconsActive.Clear();
    }

    private void View()
    {
        ClearIcons();
        foreach (var artifact in _inventory.GetArtifacts().Keys)
        {
            GameObject newButton = new GameObject("Icon_" + artifact.name);
            Image image = newButton.AddComponent<Image>();
            image.sprite = artifact.image;
            newButton.transform.SetParent(_gridInventory.transform);
            // SetParent keeps the world scale by default, so the local scale is reset to one to
            // undo any scaling from the grid's canvas.
            newButton.GetComponent<RectTransform>().localScale = Vector3.one;
            _drawnIcons.Add(newButton);

            Button buttonScript = newButton.AddComponent<Button>();

            // Each foreach pass has its own artifact variable, so every button's listener keeps
            // its own artifact.
            buttonScript.onClick.AddListener(() => { SetActive(artifact); });
        }


        ArtifactObject left = _inventory.GetArtifacts().FirstOrDefault(x => x.Value == _inventory.GetLeft()).Key;
        ArtifactObject right = _inventory.GetArtifacts().FirstOrDefault(x => x.Value == _inventory.GetRight()).Key;
        if (left != null)
        {
            AddActive(left);
        }

        if (right != null)
        {
            AddActive(right);
        }
    }

    private void AddActive(ArtifactObject artifactObject)
    {
        GameObject newButton = new GameObject("ActiveIcon_" + artifactObject.name);
        Image image = newButton.AddComponent<Image>();
        image.sprite = artifactObject.image;
        newButton.transform.SetParent(_gridActive.transform);
        newButton.GetComponent<RectTransform>().localScale = Vector3.one;
        _drawnIconsActive.Add(newButton);

        Button buttonScript = newButton.AddComponent<Button>();

        buttonScript.onClick.AddListener(() => { DeleteActive(newButton, artifactObject); });
    }

    private void SetActive(ArtifactObject artifact)
    {
        // Two is the active-slot limit, and extra clicks do nothing.
        if (_inventory.ActiveCount() < 2)
        {
            AddActive(artifact);
            _inventory.AddActive(artifact);
        }
    }
    
    private void DeleteActive(GameObject artifactGameObject, ArtifactObject artifactObject)
    {
        _drawnIconsActive.Remove(artifactGameObject);
        Destroy(artifactGameObject);
        _inventory.DeleteActive(artifactObject);
    }

    public void OpenInventory()
    {
        View();
        _inventoryUI.SetActive(true);
        _healthUIScript.Hide();
        _activeArtifactUIScript.Hide();
        _playerScript.Lock();
        // A zero time scale stops time-scaled gameplay, and CloseInventory sets it back to one.
        Time.timeScale = 0;
    }

    public void CloseInventory()
    {
        _inventoryUI.SetActive(false);
        _healthUIScript.Show();
        _activeArtifactUIScript.Show();
        _playerScript.Unlock();
        Time.timeScale = 1;
    }
}
