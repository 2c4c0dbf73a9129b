using UnityEngine;

/// <summary>
/// Engine flame under the player sprite. The flame is at full length while the player moves and
/// at half length while it stands, with a slight flicker. Twin boosters (_isNormalSize off) are
/// drawn at 0.75 of a single one.
/// </summary>
public class Snake_Booster : MonoBehaviour
{
    [HideInInspector]
    public bool _isNormalSize = true;

    private Snake_Body_Head _Head;
    private Vector2 _Scale;


    /// <summary>
    /// Snake_InfoReader sets _isNormalSize and the parent right after Instantiate, before this runs.
    /// </summary>
    private void Start()
    {
        _Head = transform.parent.GetComponent<Snake_Body_Head>();
        _Scale = _isNormalSize ? Vector2.one : new Vector2(0.75F, 0.75F);
        transform.localScale = _Scale;
    }

    private void Update()
    {
        if (!GameManager._isPause)
        {
            float length = _Head._isMoving ? 1F : 0.5F;
            Vector2 target = new Vector2(_Scale.x, _Scale.y * length * Random.Range(0.9F, 1.1F));
            // Eases towards the target length in about a tenth of a second.
            transform.localScale = Vector2.Lerp(transform.localScale, target, 10F * Time.deltaTime);
        }
    }
}
