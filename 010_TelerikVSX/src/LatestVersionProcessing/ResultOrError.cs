namespace Telerik.VSX.LatestVersionProcessing {
    /// <summary>
    /// Used for returning an enriched result from an operation.
    /// </summary>
    internal class ResultOrError<TResult, TError> {
        /// <summary>
        /// If TResult and TError are the same type, calls to either constructor are ambiguous and
        /// do not compile.
        /// </summary>
        public ResultOrError(TResult result) {
            Result = result;
            Error = default(TError);
        }

        public ResultOrError(TError error) {
            Result = default(TResult);
            Error = error;
        }

        public TResult Result { get; private set; }
        public TError Error { get; private set; }
    }
}
