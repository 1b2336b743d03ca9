/*
 * Declares one method receiving a response and a string-to-string result dictionary.
 */
using System.Collections.Generic;

namespace SpiderInterface
{
    public interface IResultProcesser
    {
        void Process(ResponseEntry response, Dictionary<string, string> result);
    }
}
