/// <summary>
/// Role of a pipe piece in a level; PipeGamePoint collects the END pieces as possible exits.
/// </summary>
public enum PipeType
{
    NORMAL,
    END
}
