/*
 * Checks the on-screen sticks through the test host: Fixed, Floating and Dynamic sticks, their
 * Variable form in each mode, axis limits and the example player they push. Every test builds one
 * stick on the menu scene with Stick, then touches and releases it at screen points and reads its
 * Horizontal and Vertical values, handle and background. The numbers assume a background radius of
 * 100 pixels, so a finger 50 pixels from the centre reads 0.5.
 */
using UnityEngine;
using Xunit;

public class JoystickTests : SceneTest
{
    // A stick whose background, 200 pixels across, rests with its centre at screen point (200, 200).
    static Joystick Stick(string kind)
    {
        Scenes.Start("Menu");
        if (kind.StartsWith("Variable"))
        {
            VariableJoystick variable = Scenes.Stick<VariableJoystick>("Stick", null, 0);
            // "Variable" has 8 letters, so the rest of the name, e.g. "Fixed" from
            // "VariableFixed", is parsed as the JoystickType mode.
            variable.joystickType = (JoystickType)System.Enum.Parse(typeof(JoystickType), kind.Substring(8));
            return variable;
        }
        if (kind == "Fixed") return Scenes.Stick<FixedJoystick>("Stick", null, 0);
        if (kind == "Floating") return Scenes.Stick<FloatingJoystick>("Stick", null, 0);
        return Scenes.Stick<DynamicJoystick>("Stick", null, 0);
    }

    [Theory]
    [InlineData("Fixed")]
    [InlineData("VariableFixed")]
    public void FixedStickReportsTheFingerFromItsPlace(string kind)
    {
        Joystick stick = Stick(kind);
        Run("frames 1", "touch Stick 250 200");
        Assert.Equal(0.5f, stick.Horizontal, 3);
        Assert.Equal(0f, stick.Vertical, 3);
        // A pull of 300 pixels up is clamped to 1, and the handle stops at the rim, 100 pixels
        // from the centre.
        Run("touch Stick 200 500");
        Assert.Equal(1f, stick.Vertical, 3);
        Assert.Equal(new Vector2(0, 100).ToString(), stick.handle.anchoredPosition.ToString());
        Run("release Stick");
        Assert.Equal(0f, stick.Vertical);
        // A fixed stick stays where it is and stays visible after release.
        Assert.Equal(new Vector2(200, 200).ToString(), stick.background.anchoredPosition.ToString());
        Assert.True(stick.background.gameObject.activeSelf);
    }

    [Theory]
    [InlineData("Floating", 500)]
    [InlineData("VariableFloating", 500)]
    [InlineData("Dynamic", 550)]
    [InlineData("VariableDynamic", 550)]
    public void FloatingAndDynamicSticksAppearUnderTheFinger(string kind, float backgroundAfterPull)
    {
        Joystick stick = Stick(kind);
        Run("frames 1");
        Assert.False(stick.background.gameObject.activeSelf);
        Run("touch Stick 500 600");
        Assert.True(stick.background.gameObject.activeSelf);
        Assert.Equal(new Vector2(500, 600).ToString(), stick.background.anchoredPosition.ToString());
        Run("touch Stick 450 600");
        Assert.Equal(-0.5f, stick.Horizontal, 3);
        // A pull to 1.5 radii: Dynamic's background follows by the half radius past its threshold.
        Run("touch Stick 650 600");
        Assert.Equal(1f, stick.Horizontal, 3);
        Assert.Equal(backgroundAfterPull, stick.background.anchoredPosition.x, 3);
        Run("release Stick");
        Assert.Equal(0f, stick.Horizontal);
        Assert.False(stick.background.gameObject.activeSelf);
    }

    [Fact]
    public void AxisOptionsHoldBackTheOtherAxis()
    {
        Joystick stick = Stick("Fixed");
        stick.axisOptions = AxisOptions.Horizontal;
        // The finger is 50 pixels right and 50 up, about 71 from the centre, inside the radius, so
        // the allowed axis reads 0.5 and the other reads 0.
        Run("frames 1", "touch Stick 250 250");
        Assert.Equal(0.5f, stick.Horizontal, 3);
        Assert.Equal(0f, stick.Vertical);
        stick.axisOptions = AxisOptions.Vertical;
        Run("touch Stick 250 250");
        Assert.Equal(0f, stick.Horizontal);
        Assert.Equal(0.5f, stick.Vertical, 3);
    }

    [Fact]
    public void PlayerExampleIsPushedAlongXAndZ()
    {
        VariableJoystick stick = (VariableJoystick)Stick("VariableFixed");
        JoystickPlayerExample player = new GameObject("Player").AddComponent<JoystickPlayerExample>();
        player.variableJoystick = stick;
        player.rb = player.gameObject.AddComponent<Rigidbody>();
        player.speed = 50;
        // A full pull up (1 on Vertical) must push along z, and a full pull right along x; x stays
        // 0 in the first case.
        Run("touch Stick 200 300", "frames 1");
        Assert.Equal(0f, player.rb.velocity.x);
        Assert.Equal(1f, player.rb.velocity.z, 3);
        Run("touch Stick 300 200", "frames 1");
        Assert.Equal(1f, player.rb.velocity.x, 3);
        Assert.True(player.transform.position.z > 0);
    }
}
