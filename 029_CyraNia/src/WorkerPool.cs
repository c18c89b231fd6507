using System;
using System.Threading;

/// <summary> The <tt>WorkerPool</tt> class provides a mechanism for pooling threads.</summary>
internal sealed partial class WorkerPool
{
    private int priority;


    private string name;
    private WorkerPool.Worker[] workers;
    private volatile ApplicationException pendingApplicationError;
    private volatile SystemException pendingSystemError;
    private int available;

    /// <summary> This class represents a thread, which performs jobs assigned to it.</summary>
    internal sealed partial class Worker : ArrayConverter.WorkerThread
    {
        private bool notifyAll;
        private IThreadRunnable job;
        private WorkerPool pool;

        private object lockObject;

        /// <summary>
        /// This method is the thread body::
        /// - It registers the thread at the entering pool of the enclosing <tt>WorkerPool</tt> object;
        /// - it then performs endless loop:
        /// > it waits until assigned job is not null;
        /// > performs it;
        /// > if it catches an exception, it instantiates the appropriate exception object in the enclosing
        /// <tt>WorkerPool</tt> instance, so later the initiator of the job can rise the exception with the appropriate
        /// stack trace;
        /// > registers itself at the leaving pool and clears the assigned job;
        /// > if a lock object was given, notifies the threads waiting on it;
        /// > resumes activity.
        /// </summary>
        public override void Run()
        {
            System.ApplicationException applicationError;

            // The worker offers itself to the pool once, before its first wait; after that it is
            // offered again only when a job ends.
            GetPool().ReturnWorker(this);
            lock (this)
            {
                do
                {
                    while (job == null)
                    {
                        try
                        {
                            // Waiting releases this worker's monitor while idle and takes it back
                            // before job is checked again.
                            Monitor.Wait(this);
                        }
                        catch (ThreadInterruptedException)
                        {
                        }
                    }

                    // Only the latest failure of each kind is kept: a later failing job overwrites
                    // an earlier error until ClearPendingErrors runs.
                    try
                    {
                        job.Run();
                    }
                    catch (ThreadAbortException abort)
                    {
                        Logger.GetInstance()
                            .Log(2,
                                 "Thread job abort");
                        throw abort;
                    }
                    catch (ApplicationException error)
                    {
                        applicationError = error;
                        GetPool().pendingApplicationError = applicationError;
                    }
                    catch (SystemException systemError)
                    {
                        GetPool().pendingSystemError = systemError;
                    }
                    catch (Exception)
                    {
                        GetPool().pendingSystemError =
                            new SystemException(
                                "Undetermined error occurred during execution at thread " + GetPool().name +
                                " (see original exception and stack trace for more detailes)");
                    }

                    // The worker rejoins the pool before the lock object is pulsed, so at least
                    // one worker is free when a waiter wakes.
                    GetPool().ReturnWorker(this);
                    job = null;
                    if (lockObject != null)
                    {
                        lock (lockObject)
                        {
                            // notifyAll wakes every thread waiting on the lock object; otherwise
                            // only one is woken.
                            if (notifyAll)
                            {
                                Monitor.PulseAll(lockObject);
                            }
                            else
                            {
                                Monitor.Pulse(lockObject);
                            }
                        }
                    }
                } while (true);
            }
        }
    }



    /// <summary>
    /// Creates the instance of <tt>WorkerPool</tt> class with the specified parameters.
    /// </summary>
    public WorkerPool(int size,
                      int priority,
                      string name)
    {
        // A non-positive size is rejected because the pool could never hand out a worker and every
        // blocking Queue call would wait forever.
        if (size <= 0)
        {
            throw new ArgumentException("pool can't be less or 0");
        }

        // A negative priority means the workers inherit the caller's priority; otherwise the value
        // is capped at 4, so 7 becomes 4.
        if (priority < 0)
        {
            this.priority = (int) ArrayConverter.WorkerThread.CurrentThread().GetPriority();
        }
        else
        {
            this.priority = ((priority < 4)
                                 ? priority
                                 : 4);
        }

        if (name == null)
        {
            this.name = "";
        }
        else
        {
            this.name = name;
        }

        // The array starts empty with available at 0; each Worker fills it by calling ReturnWorker
        // as its Run starts, so an early blocking Queue call waits until a thread has started.
        this.workers = new WorkerPool.Worker[size];
        this.available = 0;
        for (int index = 0; index < size; index++)
        {
            new WorkerPool.Worker(this, index, this.name + "-" + index.ToString()).Start();
        }
    }

    /// <summary> Returns number of threads in the pool.</summary>
    public int Capacity()
    {
        return this.workers.Length;
    }

    /// <summary>
    /// Attaches the specified runnable job (with the specified lock object) to a thread from the pool.
    /// The call is blocked until at least one thread is available.
    /// </summary>
    public bool Queue(IThreadRunnable job,
                      object lockObject)
    {
        // Blocks until a worker is free and wakes a single waiter on the lock object.
        return this.Queue(job,
                          lockObject,
                          false,
                          false);
    }

    public bool Queue(IThreadRunnable job,
                      object lockObject,
                      bool dontWait)
    {
        return this.Queue(job,
                          lockObject,
                          dontWait,
                          false);
    }

    /// <summary>
    /// Attaches the specified runnable job (with the specified lock object and an optional flag of
    /// <tt>Monitor.PulseAll</tt> using) to a thread from the pool: when the job is finished the lock object is
    /// pulsed. Returns <tt>false</tt> if no thread could be taken.
    /// </summary>
    public bool Queue(IThreadRunnable job,
                      object lockObject,
                      bool dontWait,
                      bool notifyAll)
    {
        // A null worker means none was free with dontWait set, or the wait was interrupted.
        WorkerPool.Worker worker = this.TakeWorker(dontWait);
        if (worker == null)
        {
            return false;
        }

        worker.Start(job,
                     lockObject,
                     notifyAll);
        return true;
    }

    /// <summary>
    /// An ApplicationException takes precedence. Errors are not cleared here, so each call throws
    /// the same error until ClearPendingErrors runs.
    /// </summary>
    public void ThrowPendingErrors()
    {
        if (this.pendingApplicationError != null)
        {
            throw this.pendingApplicationError;
        }

        if (this.pendingSystemError != null)
        {
            throw this.pendingSystemError;
        }
    }

    public void ClearPendingErrors()
    {
        this.pendingApplicationError = null;
        this.pendingSystemError = null;
    }

    /// <summary> Puts the specified thread into the leaving pool.</summary>
    private void ReturnWorker(Worker worker)
    {
        // available counts the free workers stored at the front of the array; it cannot pass the
        // array length because each worker is either stored there or running a job.
        lock (this.workers)
        {
            this.workers[this.available] = worker;
            this.available++;
            // Each returned worker pulses one waiting taker, so every free worker can wake a waiter.
            if (this.available >= 1)
            {
                Monitor.Pulse(this.workers);
            }
        }
    }

    /// <summary>
    /// Takes a thread from the entering pool.
    /// If this pool is empty the method returns <tt>null</tt> when <tt>dontWait</tt> is set, otherwise it waits
    /// until at least one thread arrives here.
    /// </summary>
    private WorkerPool.Worker TakeWorker(bool dontWait)
    {
        WorkerPool.Worker worker;
        lock (this.workers)
        {
            if (dontWait)
            {
                if (this.available == 0)
                {
                    return null;
                }
            }
            else
            {
                while (this.available == 0)
                {
                    try
                    {
                        // An interrupt while waiting returns null, which Queue reports as false.
                        Monitor.Wait(this.workers);
                    }
                    catch (ThreadInterruptedException)
                    {
                        return null;
                    }
                }
            }

            // Workers are taken last in, first out: the most recently returned worker is handed
            // out first.
            this.available--;
            worker = this.workers[this.available];
        }

        return worker;
    }
}
