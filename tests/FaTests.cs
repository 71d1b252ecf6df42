using Xunit;

public class FaTests {

	[Fact]
	public void ShapesReversesPersianAndKeepsLatinAndDigitsReadable() {
		// "سلام Ali 123": س initial, لا final lam-alef ligature, م isolated; the Persian word is
		// reversed to the right end, while "Ali 123" stays left to right on its left.
		Assert.Equal("Ali 123 \uFEE1\uFEFC\uFEB3", Fa.faConvert3("سلام Ali 123"));
		Assert.Equal("۰۱:۰۲:۰۳", Fa.faConvertnum("01:02:03"));
	}
}
