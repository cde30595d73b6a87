/*
 * Base record of a document drawn up by an inspector. It links to its type, inspector and person
 * through nullable ids paired with navigation properties, and holds its forms, charges and
 * submitted documents.
 */
using System;
using System.Collections.Generic;

namespace IS.DaldeNia.Platform.Core.Data
{
    /// <summary>
    /// Операция: документ, составленный инспектором. Протоколы, предписания, представления и предостережения наследуют её и делят одно пространство идентификаторов.
    /// </summary>
    public class Operation
    {
        public long Id { get; set; }
        public DateTime? OperationDate { get; set; }
        public long? OperationType_Id { get; set; }
        public OperationType OperationType { get; set; }
        public long? Inspector_Id { get; set; }
        public Inspector Inspector { get; set; }
        public long? Person_Id { get; set; }
        public Person Person { get; set; }
        /// <summary>
        /// These collections start as empty lists, so code can add to them or loop over them before
        /// any related rows are loaded.
        /// </summary>
        public ICollection<OperationSpecialDocument> OperationSpecialDocument { get; set; } = new List<OperationSpecialDocument>();
        public ICollection<PaidAction> PaidAction { get; set; } = new List<PaidAction>();
        public ICollection<SubmittedDocument> SubmittedDocument { get; set; } = new List<SubmittedDocument>();
    }
}
