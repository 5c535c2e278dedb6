using System;
using System.Threading;

namespace MPModel.Tools
{
    /// <summary>
    /// A lock taken with <c>using (helper.Get()) { ... }</c>: Get waits for the lock and disposing
    /// its result releases it. It is not re-entrant.
    /// </summary>
    public class MpLockHelper
    {
        #region FIELDS

        private readonly SemaphoreSlim m_semaphore = new SemaphoreSlim(1, 1);

        #endregion

        #region METHODS

        /// <summary>
        /// Waits for the lock; the result releases it once when disposed.
        /// </summary>
        public IDisposable Get()
        {
            m_semaphore.Wait();
            return new CRelease(m_semaphore);
        }

        #endregion

        #region CLASSES

        private sealed class CRelease : IDisposable
        {
            private SemaphoreSlim m_semaphore;

            public CRelease(SemaphoreSlim semaphore)
            {
                m_semaphore = semaphore;
            }

            public void Dispose()
            {
                Interlocked.Exchange(ref m_semaphore, null)?.Release();
            }
        }

        #endregion
    }
}
