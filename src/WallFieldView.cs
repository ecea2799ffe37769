/// <summary>
/// Wall field view. Its colour is set through WallFieldReusable's Image and it ignores Fill.
/// </summary>
public class WallFieldView : FieldView
{
}
