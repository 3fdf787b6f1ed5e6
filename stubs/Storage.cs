// Stand-in for Microsoft.Xna.Framework.Storage, which MonoGame 3.8 does not have. It is a small
// working replacement: a container is a real folder under the user's local application data, and
// every request completes at once, since a PC has no device to choose.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        public bool IsConnected
        {
            get { return true; }
        }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((CompletedAsyncResult)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), displayName);
            Directory.CreateDirectory(folder);
            return CompletedAsyncResult.Complete(new StorageContainer(folder), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((CompletedAsyncResult)result).Value;
        }
    }

    public class StorageContainer
    {
        readonly string m_folder;

        internal StorageContainer(string folder)
        {
            m_folder = folder;
        }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return File.Open(Path.Combine(m_folder, file), fileMode);
        }
    }

    /// <summary>
    /// An asynchronous call that finished before it was returned. The GamerServices stand-in uses
    /// it too.
    /// </summary>
    internal class CompletedAsyncResult : IAsyncResult
    {
        public object Value;
        public object AsyncState { get; private set; }
        public WaitHandle AsyncWaitHandle { get { return new ManualResetEvent(true); } }
        public bool CompletedSynchronously { get { return true; } }
        public bool IsCompleted { get { return true; } }

        public static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            CompletedAsyncResult result = new CompletedAsyncResult { Value = value, AsyncState = state };
            if (callback != null)
                callback(result);
            return result;
        }
    }
}
