using Xunit;

public class ParserTests
{
	/// <summary>What the parser gives for an ad list: its elements (none for malformed XML), its image
	/// URLs and tap URLs (trimmed, space-joined, null when there are none) and its rotate interval
	/// (0 here stands for the default).</summary>
	[Theory]
	[InlineData("<ads><rotateInterval>4</rotateInterval><ad><imageURL>http://a/1.png</imageURL><tapURL>http://a/t1</tapURL></ad><ad><imageURL> http://a/2.png </imageURL><tapURL>http://a/t2</tapURL></ad></ads>", "http://a/1.png http://a/2.png", "http://a/t1 http://a/t2", 8, 4f)]
	[InlineData("<ads><rotateInterval>2.5</rotateInterval><ad><tapURL>http://a/t1</tapURL></ad></ads>", null, "http://a/t1", 4, 2.5f)]
	[InlineData("<ads><ad><imageURL>http://a/1.png</imageURL></ad></ads>", "http://a/1.png", null, 3, 0f)]
	[InlineData("<ads><rotateInterval>soon</rotateInterval></ads>", null, null, 2, 0f)]
	[InlineData("<ads><ad><imageURL>http://a/1.png</imageURL>", null, null, 0, 0f)]
	public void AdListGivesItsImagesTapsAndInterval(string xml, string images, string taps, int count, float interval)
	{
		var elements = Parser.Parse(xml);
		Assert.Equal(count, elements.Count);
		string[] imageURLs = Parser.GetImageURLs(elements), tapURLs = Parser.GetTapURLs(elements);
		Assert.Equal(images, imageURLs == null ? null : string.Join(" ", imageURLs));
		Assert.Equal(taps, tapURLs == null ? null : string.Join(" ", tapURLs));
		Assert.Equal(interval == 0 ? Parser.DEFAULT_ROTATE_INTERVAL : interval, Parser.GetRotateInterval(elements));
	}
}
