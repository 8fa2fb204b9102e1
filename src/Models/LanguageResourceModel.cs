/*
 * One named language-pack text entry with its display value and notes.
 */
using System;

namespace mellevan.web.shared.resources.Models
    {
    public class LanguageResourceModel
        {
        public String Platform { get; set; }
        /// <summary>
        /// Lookups take the first loaded entry whose name matches this exactly, case-sensitively.
        /// </summary>
        public String ResourceName { get; set; }
        public String ResourceValue { get; set; }
        public String Notes { get; set; }
        }
    }
