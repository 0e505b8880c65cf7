/// <summary>
/// What a movie category row lists.
/// </summary>
public enum TypeOfChannels
{
    MOVIE,
    SERIES,
    EPISODE
}
