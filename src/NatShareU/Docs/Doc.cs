namespace NatShareU.Docs {

    using System;

    /// <summary>
    /// Metadata attribute for documenting a public API.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class DocAttribute : Attribute {

        #region --Construction--

        /// <summary>
        /// Create a Doc attribute with a string key for the API documentation.
        /// </summary>
        /// <param name="descriptionKey">String key mapping to the API description documentation.</param>
        public DocAttribute (string descriptionKey) { }

        /// <summary>
        /// Create a Doc attribute with string keys for the API documentation.
        /// </summary>
        /// <param name="summaryKey">String key mapping to the API summary documentation.</param>
        /// <param name="descriptionKey">String key mapping to the API description documentation.</param>
        public DocAttribute (string summaryKey, string descriptionKey) { }
        #endregion
    }

    /// <summary>
    /// Metadata attribute for including API code examples.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class CodeAttribute : Attribute {

        #region --Construction--

        /// <summary>
        /// Create a Code attribute with string keys for the API code examples.
        /// </summary>
        /// <param name="key">String key mapping to the API code examples.</param>
        public CodeAttribute (string key) { }
        #endregion
    }

    /// <summary>
    /// Metadata attribute for cross-referencing another public API.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class RefAttribute : Attribute {

        #region --Construction--

        /// <summary>
        /// Create a Ref attribute with string keys for the API cross-references.
        /// </summary>
        /// <param name="keys">String keys mapping to other API cross-references.</param>
        public RefAttribute (params string[] keys) { }
        #endregion
    }
}
