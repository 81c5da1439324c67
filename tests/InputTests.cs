using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Input rules that the race rests on, through InputInterpreter and AxisInterpreter fed by the stand-in's input
public class InputTests : IDisposable {
    readonly List<string> calls = new List<string>();

    public InputTests() {
        new GameObject("InputController").AddComponent<InputController>();
    }

    /// <summary>
    /// Input is static, so keys and axes are cleared to keep them out of the next test.
    /// </summary>
    public void Dispose() {
        Input.Axes.Clear();
        Input.KeysDown.Clear();
    }

    /// <summary>
    /// Builds an interpreter whose first slots hold key Q, axis Axis9 counted as pressed at 0.5 or
    /// above, and the axes Horizontal and Axis5 (inverted); its listeners record "Q", the axis
    /// name, or "name=value" into calls.
    /// </summary>
    InputInterpreter Interpreter(string id, List<VirtualJoystick> joysticks = null, VirtualJoystickAxis joystickAxis = VirtualJoystickAxis.NONE) {
        var none = new List<KeyCode>();
        var noAxes = new List<AxisInterpreter>();
        var noData = new List<AxisData>();
        return new InputInterpreter(id,
            new List<KeyCode>() { KeyCode.Q }, none, none, none,
            new List<AxisInterpreter>() { new AxisInterpreter("Axis9", true, 0.5f) }, noAxes, noAxes, noAxes,
            new List<AxisData>() { new AxisData("Horizontal"), new AxisData("Axis5", -1) }, noData, noData, noData,
            joysticks ?? new List<VirtualJoystick>(), joystickAxis, new List<VirtualButton>(),
            new List<Action<string>>() { key => calls.Add(key) },
            new List<Action<string, float>>() { (axis, value) => calls.Add(axis + "=" + value) },
            new List<ControlIndicator>());
    }

    [Fact]
    public void ButtonListenersAreCalledOncePerPress() {
        var interpreter = Interpreter("Horizontal");
        Input.KeysDown.Add(KeyCode.Q);
        interpreter.Interpret();
        Input.KeysDown.Clear();
        interpreter.Interpret();
        Input.Axes["Axis9"] = 0.7f;
        interpreter.Interpret();
        interpreter.Interpret();
        Input.Axes["Axis9"] = 0f;
        interpreter.Interpret();
        Input.Axes["Axis9"] = 0.7f;
        interpreter.Interpret();
        // Listeners fire only when a button changes to pressed: Axis9 held at 0.7 for two frames
        // gives one call, and it must drop to 0 before it gives another.
        Assert.Equal(new[] { "Q", "Axis9", "Axis9" }, calls);
    }

    [Fact]
    public void AxisListenersGetTheStrongestAxisOrTheStickOnItsAxis() {
        var joystick = new GameObject("Stick").AddComponent<VirtualJoystick>();
        var interpreter = Interpreter("Horizontal", new List<VirtualJoystick>() { joystick }, VirtualJoystickAxis.VERTICAL);
        Input.Axes["Horizontal"] = 0.00009f;
        interpreter.Interpret();
        // 0.00009 is too small to reach the listeners.
        Assert.Empty(calls);
        Input.Axes["Horizontal"] = 0.3f;
        Input.Axes["Axis5"] = 0.4f;
        // Axis5 at 0.4 outweighs Horizontal at 0.3 and is reported inverted, as -0.4.
        interpreter.Interpret();
        joystick.OnDrag(new PointerEventData() { position = new Vector2(60f, 50f) });
        interpreter.Interpret();
        joystick.OnDrag(new PointerEventData() { position = new Vector2(0f, 300f) });
        interpreter.Interpret();
        // On its VERTICAL axis the stick gives 50 / 100 = 0.5 and replaces the axes that are still
        // held; 300 / 100 = 3 is clamped to 1; the stick is reported by its object's name.
        Assert.Equal(new[] { "Axis5=-0.4", "Stick=0.5", "Stick=1" }, calls);
    }

    [Fact]
    public void InterpreterOfMappingNotInUseDoesNothing() {
        var interpreter = Interpreter("Vertical");
        Input.KeysDown.Add(KeyCode.Q);
        Input.Axes["Horizontal"] = 1f;
        interpreter.Interpret();
        // Under the id "Vertical", the same key and axis input produce no listener call at all.
        Assert.Empty(calls);
    }

    [Fact]
    public void AxisInterpreterThresholdHoldsInBothDirections() {
        var above = new AxisInterpreter("Axis7", true, 0.5f);
        var below = new AxisInterpreter("Axis7", false, -0.5f);
        Input.Axes["Axis7"] = 0.5f;
        // The threshold counts as reached exactly at 0.5 or -0.5, but 0.49 or -0.49 falls short.
        Assert.True(above.IsDown());
        Assert.False(below.IsDown());
        Input.Axes["Axis7"] = -0.5f;
        Assert.False(above.IsDown());
        Assert.True(below.IsDown());
        Input.Axes["Axis7"] = 0.49f;
        Assert.False(above.IsDown());
        Input.Axes["Axis7"] = -0.49f;
        Assert.False(below.IsDown());
    }
}
