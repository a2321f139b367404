namespace FootAPI.Dto
{
    /// <summary>
    /// footscan 结果状态 (scan.json status)
    /// </summary>
    public enum KeysteoClassification
    {
        OK = 0,
        NoHaveFoot,
        DataPointLess,
        NoFullFoot,
        AuxPointInfoError,
        AuxPointFindError
    }
}
