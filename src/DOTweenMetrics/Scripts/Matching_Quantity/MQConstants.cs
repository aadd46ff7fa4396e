/// <summary>
/// Four matching modes for numbers and quantities, valued 0 to 3.
/// </summary>
public enum MQMatchingType
{
	MQMatchingNumbers,
	MQMatchingNumberToNumber,
	MQMatchingNumberToQuantity,
	MQMatchingQuantityToQuantity
}
