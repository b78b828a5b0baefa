/*
 * Checks MyMath's float tolerance helpers: by default they accept 0.00005 but not -0.0002 or
 * 0.001, and a given tolerance of 0.1 widens both.
 */
using Xunit;

// The stand-in's state is shared: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MyMathTests
{
    [Fact]
    public void FloatZeroAndEqualUseTheDefaultOrGivenEpsilon()
    {
        Assert.True(MyMath.float_zero(0.00005f));
        Assert.False(MyMath.float_zero(-0.0002f));
        Assert.True(MyMath.float_zero(0.05f, 0.1f));
        Assert.True(MyMath.float_equal(1f, 1.00005f));
        Assert.False(MyMath.float_equal(1f, 1.001f));
        Assert.True(MyMath.float_equal(1f, 1.05f, 0.1f));
    }
}
