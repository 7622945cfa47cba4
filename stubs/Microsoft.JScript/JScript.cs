// Stand-in for JScript.NET's Microsoft.JScript.dll, which ships only with .NET Framework on
// Windows: just the members that src/Request.cs calls, evaluating through the Jint interpreter.
using Jint.Native;
using Jint.Runtime;

namespace Microsoft.JScript.Vsa
{
    public class VsaEngine
    {
        internal readonly Jint.Engine Engine = new Jint.Engine();

        public static VsaEngine CreateEngine()
        {
            return new VsaEngine();
        }
    }
}

namespace Microsoft.JScript
{
    public class Eval
    {
        public static object JScriptEvaluate(object source, Vsa.VsaEngine engine)
        {
            return ArrayObject.FromJs(engine.Engine.Execute(source.ToString()).GetCompletionValue());
        }
    }

    public class ArrayObject
    {
        readonly JsValue array;

        ArrayObject(JsValue array)
        {
            this.array = array;
        }

        public object length
        {
            get { return array.AsArray().Get("length").AsNumber(); }
        }

        public object this[int index]
        {
            get { return FromJs(array.AsArray().Get(index.ToString())); }
        }

        /// <summary>JavaScript's own text of the array: its items joined with commas.</summary>
        public override string ToString()
        {
            return TypeConverter.ToString(array);
        }

        /// <summary>An array as an ArrayObject, undefined and null as null, else the .NET value.</summary>
        internal static object FromJs(JsValue value)
        {
            if (value.IsArray()) return new ArrayObject(value);
            return value.IsUndefined() || value.IsNull() ? null : value.ToObject();
        }
    }
}
