/*
 * Wraps a FlagHandler so it can be used where an Action<bool, string> is expected.
 */
namespace CompilerGenerated {
    [global::System.Serializable]
    internal sealed class FlagActionAdapter {
        protected FlagHandler handler;
        public FlagActionAdapter(FlagHandler from) { handler = from; }
        /// <summary>
        /// The string argument is ignored; only the bool is passed on to the handler.
        /// </summary>
        public void Invoke (bool arg1, string arg2) { handler.Invoke (arg1); } 
        public static global::System.Action<bool, string> Adapt(global::FlagHandler from) {
            return new global::System.Action<bool, string>(new FlagActionAdapter (from).Invoke);	
        }
    }
}
