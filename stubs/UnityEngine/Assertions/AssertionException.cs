// Stand-in for UnityEngine (not the real engine): UnityEngine.Assertions.AssertionException.
using System;

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        readonly string m_UserMessage;

        public AssertionException(string message, string userMessage) : base(message)
        {
            m_UserMessage = userMessage;
        }

        public override string Message
        {
            get { return m_UserMessage == null ? base.Message : base.Message + "\n" + m_UserMessage; }
        }
    }
}
