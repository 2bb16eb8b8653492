using Xunit;

// One class, so the static scene is never shared by tests running at once.
public class Tests
{
    [Fact]
    public void LettersShowTheFirstLettersMorse()
    {
        Assert.Equal("...", Game.LetterToMorseString('S'));
        Assert.Equal("--..", Game.LetterToMorseString('z'));
        Assert.Equal("-----", Game.LetterToMorseString('0'));
        Assert.Equal("", Game.LetterToMorseString('?'));
    }
}
