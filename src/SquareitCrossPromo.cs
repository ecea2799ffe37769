/// <summary>
/// Cross promo singleton using the base data type with no extra fields.
/// </summary>
public class SquareitCrossPromo : CrossPromo<CrossPromoData>
{
}
