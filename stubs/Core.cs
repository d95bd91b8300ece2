// Stand-in for the Welririx framework, the host that loads applets and pages, which can't be had here:
// only the members that the applet, its page and a host driving them call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Welririx.Core
{
    public enum ResultSeverity { Success, Error }

    public class Result
    {
        private readonly List<string> _messages = new List<string>();

        public bool IsSuccess { get; private set; } = true;

        public static Result Success { get { return new Result(); } }

        private Result() { }

        public Result(object p_source, long p_code, ResultSeverity p_severity, string p_message)
        {
            IsSuccess = p_severity != ResultSeverity.Error;
            _messages.Add(p_source.GetType().Name + " (" + p_code + "): " + p_message);
        }

        public static Result operator +(Result p_left, Result p_right)
        {
            Result result = new Result { IsSuccess = p_left.IsSuccess && p_right.IsSuccess };
            result._messages.AddRange(p_left._messages);
            result._messages.AddRange(p_right._messages);
            return result;
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, _messages);
        }
    }

    public static class Converter
    {
        public static int CastToInt(object p_value)
        {
            return p_value == null ? 0 : Convert.ToInt32(p_value);
        }

        public static string CastToString(object p_value)
        {
            return p_value == null ? "" : p_value.ToString();
        }
    }

    public static class NullDefault
    {
        public const string StringDefault = "";
    }
}

namespace Welririx.Core.Business
{
    public class ComponentList
    {
        private readonly Hashtable _components = new Hashtable();

        public void Add(object p_component, string p_id)
        {
            _components[p_id] = p_component;
        }

        public object GetByID(string p_id)
        {
            return _components[p_id];
        }
    }
}
