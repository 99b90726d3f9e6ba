/*
 * Sends service API calls to one shared task executer. Queued tasks go to its Add, and synchronous
 * calls run the task directly and wrap task.Result in the response.
 */
using ServiceClientCommon.API;
namespace ElriDor.API
{
    class APIImpl:ServiceAPI
    {
        
        public static APITaskExecuter TaskExecuter { get;private set; }
        /// <summary>
        /// The static constructor creates the single executer that every APIImpl instance shares,
        /// before any member is used.
        /// </summary>
        static APIImpl()
        {
            TaskExecuter = new APITaskExecuter();
        }
        

        public override void AddTask(APITask task)
        {
            TaskExecuter.Add(task);
        }
        public override SynchroniousTaskResponse ExecuteSynchronously(APITask task)
        {
            TaskExecuter.RunTask(task);
            // Result is read after RunTask returns, so the response carries whatever the task
            // holds at that point.
            return new SynchroniousTaskResponse { Response = task.Result };
        }
    }
}
