/// <summary>
/// A lives count and an id; in the tests, only id 0 updates the label.
/// </summary>
public class LivesPublisher
{
    public int id;
    public int lives;
}
