namespace CCWin.SkinControl
{
    /// <summary>
    /// The captions of a file-transfer item's actions (FileTransferItemText gives them).
    /// </summary>
    public interface IFileTransfersItemText
    {
        string Save { get; }

        string SaveTo { get; }

        string RefuseReceive { get; }

        string CancelTransfers { get; }
    }
}
