

/*
 * Declares the two data types, Numeric and Alpha, in namespace CSPro.Dictionary.
 */
namespace CSPro.Dictionary
{
    /// <summary>
    /// Underlying values follow declaration order, so Numeric is 0 and Alpha is 1, and
    /// default(DataType) is Numeric.
    /// </summary>
    public enum DataType
    {
        Numeric,                                    //  N
        Alpha                                       //  A
    };
}
