/// <summary>
/// Turns a boxed value into a string and parses a string back into a boxed value.
/// </summary>
public interface IValueSerializer
{
    string Serialize(object value);
    object Deserialize(string value);
}
