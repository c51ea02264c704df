namespace SocketSlim.Util
{
    /// <summary>
    /// 缓冲管理器接口
    /// 用于socket读取
    /// </summary>
    public interface IBufferManager
    {
        #region 方法

        /// <summary>
        /// 为SocketAsynceventArgs设置缓冲区
        /// </summary>
        /// <param name="args">SocketAsyncEventArgs对象</param>
        /// <returns>是否分配成功</returns>
        bool SetBuffer(System.Net.Sockets.SocketAsyncEventArgs args);

        /// <summary>
        /// 为SocketAsynceventArgs释放掉缓冲区
        /// </summary>
        /// <param name="args">SocketAsyncEventArgs对象</param>
        void FreeBuffer(System.Net.Sockets.SocketAsyncEventArgs args);

        /// <summary>
        /// 反初始化缓存
        /// </summary>
        void DeinitBuffer();

        #endregion
    }
}
