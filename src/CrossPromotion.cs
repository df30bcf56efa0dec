/// <summary>
/// A data record for one promotion: ids, image address and per-platform links.
/// </summary>
public class CrossPromotion
{
    public int Id;
    public int Sequencial;
    public string ImageUrl;
    public string AndroidLink;
    public string IOSLink;
    public string WindowsPhoneLink;
}
