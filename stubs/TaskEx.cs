// Stand-in for Microsoft.Bcl.Async's TaskEx, which no registry here serves: only the member the
// repositories call, handed on to the framework's Task.Run.
namespace System.Threading.Tasks
{
    public static class TaskEx
    {
        public static Task<TResult> Run<TResult>(Func<TResult> function)
        {
            return Task.Run(function);
        }
    }
}
