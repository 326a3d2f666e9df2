/*
 * Wraps an enumerator so that a lock is held from construction until Dispose: a
 * ReaderWriterLockSlim read lock in one class, a Monitor lock in the other. All enumeration calls
 * pass straight through to the inner enumerator. Both locks are tied to the thread, so Dispose
 * must run on the thread that created the wrapper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;
namespace Garvelix.Mapping.Managers
{
    public class SafeEnumeratorSlim<T> : IEnumerator<T>
    {
        private IEnumerator<T> inner;
        private ReaderWriterLockSlim sync;

        public SafeEnumeratorSlim(IEnumerable<T> inner, ReaderWriterLockSlim sync)
        {
            this.sync = sync;
            // The lock is taken before the inner enumerator is created, so the source is never
            // read without it.
            sync.EnterReadLock();
            this.inner = inner.GetEnumerator();
        }

        public void Dispose()
        {
            inner.Dispose();
            // The inner enumerator is disposed first; the lock is released last.
            sync.ExitReadLock();
        }

        public bool MoveNext()
        {
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
        }

        public T Current
        {
            get { return inner.Current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }

    public class SafeEnumerator<T> : IEnumerator<T>
    {
        private IEnumerator<T> inner;
        private object sync;

        public SafeEnumerator(IEnumerable<T> inner, object sync)
        {
            this.sync = sync;
            System.Threading.Monitor.Enter(sync);
            this.inner = inner.GetEnumerator();
        }

        public void Dispose()
        {
            inner.Dispose();
            // Monitor.Exit throws SynchronizationLockException if called from a thread that does
            // not own the lock.
            System.Threading.Monitor.Exit(sync);
        }

        public bool MoveNext()
        {
            return inner.MoveNext();
        }

        public void Reset()
        {
            inner.Reset();
        }

        public T Current
        {
            get { return inner.Current; }
        }

        object IEnumerator.Current
        {
            get { return Current; }
        }
    }
}
