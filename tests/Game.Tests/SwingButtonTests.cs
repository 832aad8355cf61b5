/*
 * Tests the swing pad on a bare engine: pointer down sets hit and pointer up clears it, and comb
 * sets combo, which still holds after 1.45 s but is gone by 1.55 s.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SwingButtonTests
{
    [Fact]
    public void PointerHoldsTheSwingAndCombOpensTheWindowFor1_5Seconds()
    {
        Engine.Reset();
        PadHit swing = new GameObject("SWING_TAP").AddComponent<PadHit>();
        Engine.Step(0.02f);

        swing.OnPointerDown(new PointerEventData());
        Assert.True(swing.hit);
        swing.OnPointerUp(new PointerEventData());
        Assert.False(swing.hit);

        swing.comb();
        Assert.True(swing.combo);
        Engine.Run(1.45f);
        Assert.True(swing.combo);
        Engine.Run(0.1f);
        Assert.False(swing.combo);
        Assert.Equal(0, Engine.ErrorCount);
    }
}
