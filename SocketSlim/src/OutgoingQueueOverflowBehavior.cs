namespace SocketSlim
{
    public enum OutgoingQueueOverflowBehavior
    {
        /// <summary>
        /// The oldest waiting send is dropped and the new one is queued.
        /// </summary>
        DiscardOldValueAndQueueNewValue,
    }
}
