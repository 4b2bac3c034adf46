/*
 * Lists the result codes the EtherCAT register routines return, covering success, cancel and
 * timeout as well as start-address, operate-word, data, status and non-responding slave failures.
 */
namespace MelteTor.EtherCATUpgrade
{
    internal enum ErrorCode
    {
        CommandError,
        Cancel,
        DataProcessingError,
        Fail,
        InvalidAddressOrLength,
        ReadError,
        ReadActStateErr,
        ReadDataErr,
        Success,
        TimeOut,
        UnableWrite,
        UnComm,
        WriteError,
        WriteStartAddressErr,
        WriteOperateWordErr,
        WriteDataErr,
        NotResponding
    }
}
