/// <summary>
/// One row per car id with int conversion values for head, body, tail, chair, tire and lamp, plus
/// convertGold and saleGold; Key() returns id.
/// </summary>
public class CarConvert : ITableItem
{
	public int id;

	public int convertHead;

	public int convertBody;

	public int convertTail;

	public int convertChair;

	public int convertTire;

	public int convertLamp;
    
    public int convertGold;

    public int saleGold;

    public int Key()
	{
		return id;
	}
}
