/*
 * Contract for a startable, stoppable worker configured by string parameters.
 */
using System.Collections.Generic;

namespace Rentetia.Utility.NewsService
{
    public interface IService
    {
        void Start();
        void Stop();
        void Initialize(List<string> parameters);
    }
}
