namespace SocketSlim
{
    public class ChannelSettingsAndStats
    {
        /// <summary>
        /// How many sends may wait behind the one being written to the socket.
        /// </summary>
        public int MaxOutgoingQueueLength { get; set; } = int.MaxValue;

        /// <summary>
        /// What Send does when MaxOutgoingQueueLength sends are already waiting.
        /// </summary>
        public OutgoingQueueOverflowBehavior OutgoingQueueOverflowBehavior { get; set; }
    }
}
