/// <summary>
/// One citrus fact from the tips file: its mode, picture, text and place in the file.
/// </summary>
public class FruitFacts {
	public string mode = string.Empty;
	public string imageName = string.Empty;
	public string textInfo = string.Empty;
	public int index;
}
