/// <summary>
/// Shape of a pipe piece; the value is the index of the PipeElement child that shows it.
/// </summary>
public enum PipeElementType
{
    STRAIGHT,
    CORNER
}
