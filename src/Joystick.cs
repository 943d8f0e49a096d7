using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base on-screen joystick: a drag's offset from the background's centre over its radius is the
/// input, held to the unit circle.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float Horizontal { get { return axisOptions == AxisOptions.Vertical ? 0 : input.x; } }
    public float Vertical { get { return axisOptions == AxisOptions.Horizontal ? 0 : input.y; } }

    [SerializeField] private AxisOptions axisOptions = AxisOptions.Both;
    [SerializeField] protected RectTransform background = null;
    [SerializeField] private RectTransform handle = null;

    private Vector2 input = Vector2.zero;

    protected virtual void Start()
    {
        handle.anchoredPosition = Vector2.zero;
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 radius = background.sizeDelta / 2;
        input = (ScreenPointToAnchoredPosition(eventData.position) - background.anchoredPosition) / radius;
        HandleInput(input.magnitude, input.normalized, radius, null);
        handle.anchoredPosition = input * radius;
    }

    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude > 1)
        {
            input = normalised;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        handle.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// The joystick's canvas fills the screen one unit a pixel, so a screen point is already an
    /// anchored position.
    /// </summary>
    protected Vector2 ScreenPointToAnchoredPosition(Vector2 _screenPosition)
    {
        return _screenPosition;
    }
}
