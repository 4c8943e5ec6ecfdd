/*
 * Each frame, this finds which owned artifacts the inventory marks as the left and right active
 * slots. It draws each one's sprite as a filled image whose fill follows that artifact's average
 * cooldown. Hide and Show turn both slot images off or on together.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ActiveArtifactUI : MonoBehaviour
{
    [SerializeField] private Inventory _inventory;
    [SerializeField] private Image _left;
    [SerializeField] private Image _right;

    private void Start()
    {
        _inventory = GameObject.Find("Player").GetComponent<Inventory>();
    }

    private void Update()
    {
        // A slot with no matching entry yields a default pair, so the key is null.
        ArtifactObject left = _inventory.GetArtifacts().FirstOrDefault(x => x.Value == _inventory.GetLeft()).Key;
        ArtifactObject right = _inventory.GetArtifacts().FirstOrDefault(x => x.Value == _inventory.GetRight()).Key;
        RenderArtifact(left, _left);
        RenderArtifact(right, _right);
    }

    private void RenderArtifact(ArtifactObject artifactObject, Image image)
    {
        if (artifactObject != null)
        {
            image.sprite = artifactObject.image;
            image.type = Image.Type.Filled;
            image.fillAmount = _inventory.GetArtifacts()[artifactObject]
                .GetAverageCooldown();
        }
        else
        {
            // An empty slot stays hidden, and only Show turns it back on.
            image.gameObject.SetActive(false);
        }
    }

    public void Hide()
    {
        _left.gameObject.SetActive(false);
        _right.gameObject.SetActive(false);
    }

    public void Show()
    {
        _left.gameObject.SetActive(true);
        _right.gameObject.SetActive(true);
    }
}
