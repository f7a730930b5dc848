namespace TransferXENAXData.Transfer;

/// <summary>
/// What a transfer moves; the opening states pick the next state by it.
/// </summary>
internal enum LoadTyp
{
    Applikation,
    GetApplication,
    Firmware,
    Busmodule,
    SMU,
    Signateq,
    CoProcessor,
    Reset
}
