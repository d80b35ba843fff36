/*
 * Declares the worker interface and the delegates that dispatch calls and report finished work, as
 * a whole array, an index range of an array, or single finished workers.
 */
namespace Frankfort.Threading {

	public interface IThreadWorkerObject {
		void ExecuteThreadedWork();
		void AbortThreadedWork();
	}

	public delegate void MultithreadedWorkloadComplete<T>(T[] workLoad);

	public delegate void MultithreadedWorkloadPackageComplete<T>(T[] workLoad, int firstIndex, int lastIndex);

	/// <summary>
	/// Dispatch delegates come in four shapes: with or without an object argument, and with or
	/// without an object result.
	/// </summary>
	public delegate void ThreadDispatchDelegate();

	public delegate void ThreadDispatchDelegateArg(object arg);

	public delegate object ThreadDispatchDelegateArgReturn(object arg);

	public delegate object ThreadDispatchDelegateReturn();

	public delegate void ThreadPoolSchedulerEvent(IThreadWorkerObject[] finishedObjects);

	public delegate void ThreadedWorkCompleteEvent(IThreadWorkerObject finishedObject);
}
