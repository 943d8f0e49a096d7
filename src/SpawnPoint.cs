/*
 * At start, moves a border strip just outside the chosen camera edge and stretches it along that
 * edge to the larger camera dimension.
 */
using UnityEngine;
using PublicVariables;

public class SpawnPoint : MonoBehaviour
{
    [SerializeField] private ColumnSide columnSide;

    private void Start()
    {
        float CameraHeight = PublicVariables.MainCamera.CameraHeight;
        float CameraWidth = PublicVariables.MainCamera.CameraWidth;

        float BGScaleAmount = CameraHeight > CameraWidth ? CameraHeight : CameraWidth;
        if (columnSide == ColumnSide.Left)
        {
            // Position uses the local scale from before the next line overwrites it; e.g. camera
            // width 5 and scale x 1 place it at x = -4.5. Positions are measured from the world
            // origin, not from the camera's position.
            this.transform.position = new Vector2(-(CameraWidth / 2) - this.transform.localScale.x * 2, 0);
            this.transform.localScale = new Vector2(1, BGScaleAmount);
        }
        else if (columnSide == ColumnSide.Top)
        {
            this.transform.position = new Vector2(0, CameraHeight / 2 + this.transform.localScale.y * 2);
            this.transform.localScale = new Vector2(BGScaleAmount, 1);
        }
        else if (columnSide == ColumnSide.Right)
        {
            this.transform.position = new Vector2(CameraWidth / 2 + this.transform.localScale.x * 2, 0);
            this.transform.localScale = new Vector2(1, BGScaleAmount);
        }
        else if (columnSide == ColumnSide.Bottom)
        {
            this.transform.position = new Vector2(0, -(CameraHeight / 2) - this.transform.localScale.y * 2);
            this.transform.localScale = new Vector2(BGScaleAmount, 1);
        }
    }
}
