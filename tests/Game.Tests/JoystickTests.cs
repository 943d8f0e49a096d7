/*
 * Tests each joystick variant by feeding it a pointer press and a drag, then checking the axis
 * values, where the background sits and whether it is shown. The last two tests check that the
 * joystick moves the game piece and pushes a rigidbody. Joysticks come from Scenes.NewJoystick,
 * and any private setting is written with Engine.SetField before the first Engine.Step.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class JoystickTests : SceneTest
{
    /// <summary>
    /// Presses at one screen point, then drags to another. The axis values follow from the drag
    /// offset from the background centre, clamped to the rim.
    /// </summary>
    static void Touch(Joystick _joystick, float _x, float _y, float _dragX, float _dragY)
    {
        _joystick.OnPointerDown(new PointerEventData { position = new Vector2(_x, _y) });
        _joystick.OnDrag(new PointerEventData { position = new Vector2(_dragX, _dragY) });
    }

    /// <summary>
    /// The background is the joystick's first child, and its anchoredPosition and active flag are
    /// what the tests check.
    /// </summary>
    static RectTransform Background(Joystick _joystick) { return (RectTransform)_joystick.transform.GetChild(0); }

    /// <summary>
    /// Dragging from (200,200) to (400,400) goes past the rim diagonally, so the input is scaled to
    /// length 1, giving 1/√2 ≈ 0.707 on each axis. A filtered axis reads 0 while the kept axis
    /// still reads 0.707, so scaling comes before filtering.
    /// </summary>
    [Theory]
    [InlineData(AxisOptions.Both, 0.707f, 0.707f)]
    [InlineData(AxisOptions.Horizontal, 0.707f, 0)]
    [InlineData(AxisOptions.Vertical, 0, 0.707f)]
    public void FixedJoystickHoldsInputToTheRimAndFiltersAxes(AxisOptions _axes, float _horizontal, float _vertical)
    {
        FixedJoystick joystick = Scenes.NewJoystick<FixedJoystick>("Joystick");
        Engine.SetField(joystick, "axisOptions", _axes);
        Engine.Step();
        Touch(joystick, 200, 200, 400, 400);
        Assert.Equal(_horizontal, joystick.Horizontal, 3);
        Assert.Equal(_vertical, joystick.Vertical, 3);

        joystick.OnPointerUp(new PointerEventData());
        // Releasing the pointer resets the input.
        Assert.Equal(0, joystick.Horizontal + joystick.Vertical);
    }

    [Fact]
    public void FloatingJoystickOpensUnderTheTouchAndHidesOnRelease()
    {
        FloatingJoystick joystick = Scenes.NewJoystick<FloatingJoystick>("Joystick");
        Engine.Step();
        Assert.False(Background(joystick).gameObject.activeSelf);

        // Pressing at (500,600) moves the background under the touch, and a 50-unit drag to the
        // right reads as half deflection, 0.5.
        Touch(joystick, 500, 600, 550, 600);
        Assert.True(Background(joystick).gameObject.activeSelf);
        Assert.Equal(new Vector2(500, 600), Background(joystick).anchoredPosition);
        Assert.Equal(0.5f, joystick.Horizontal, 3);

        joystick.OnPointerUp(new PointerEventData());
        Assert.False(Background(joystick).gameObject.activeSelf);
        Assert.Equal(0, joystick.Horizontal);
    }

    [Fact]
    public void DynamicJoystickDragsItsBackgroundByTheOvershoot()
    {
        DynamicJoystick joystick = Scenes.NewJoystick<DynamicJoystick>("Joystick");
        Engine.Step();
        // Dragging 200 units right from 500 goes 100 units past the rim at 600. The input clamps
        // to 1, and the background follows by that 100-unit overshoot to x = 600.
        Touch(joystick, 500, 500, 700, 500);
        Assert.Equal(new Vector2(600, 500), Background(joystick).anchoredPosition);
        Assert.Equal(1, joystick.Horizontal, 3);
    }

    /// <summary>
    /// In Fixed mode the background stays at its resting x of 200. Floating mode moves it to the
    /// touch at 500, and Dynamic mode adds the 100-unit overshoot to reach 600.
    /// </summary>
    [Theory]
    [InlineData(JoystickType.Fixed, true, 200)]
    [InlineData(JoystickType.Floating, false, 500)]
    [InlineData(JoystickType.Dynamic, false, 600)]
    public void VariableJoystickActsInEachMode(JoystickType _type, bool _shownAtRest, float _backgroundX)
    {
        VariableJoystick joystick = Scenes.NewJoystick<VariableJoystick>("Joystick");
        Engine.SetField(joystick, "joystickType", _type);
        Engine.Step();
        Assert.Equal(_shownAtRest, Background(joystick).gameObject.activeSelf);

        Touch(joystick, 500, 200, 700, 200);
        Assert.Equal(_backgroundX, Background(joystick).anchoredPosition.x);
        Assert.Equal(1, joystick.Horizontal, 3);
    }

    [Fact]
    public void PieceMovesTheWayTheJoystickPoints()
    {
        Play();
        // Dragging 100 units down for one second should move the piece about one unit down while x
        // stays at 0.
        Touch(Scenes.Joystick, 300, 300, 300, 200);
        Engine.Run(1);
        Assert.Equal(0, Scenes.Piece.transform.position.x, 3);
        Assert.InRange(Scenes.Piece.transform.position.y, -1.1f, -0.9f);
    }

    [Fact]
    public void JoystickPlayerExamplePushesTheRigidbody()
    {
        VariableJoystick joystick = Scenes.NewJoystick<VariableJoystick>("Joystick");
        JoystickPlayerExample player = new GameObject("Player").AddComponent<JoystickPlayerExample>();
        player.rb = player.gameObject.AddComponent<Rigidbody>();
        player.variableJoystick = joystick;
        player.speed = 10;
        Engine.Step();
        // An upward screen drag maps to world +z, so the velocity equals speed (10) on z and 0 on
        // x.
        Touch(joystick, 200, 200, 200, 300);
        Engine.Run(1);
        Assert.Equal(10, player.rb.velocity.z, 3);
        Assert.Equal(0, player.rb.velocity.x, 3);
        Assert.True(player.transform.position.z > 4);
    }
}
