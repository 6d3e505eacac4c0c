// Stands in for the Redland RDF library's .NET binding (Redland namespace): an in-memory triple store.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;

namespace Redland
{
    public enum NodeType { Resource, Literal }

    public class Uri
    {
        private readonly string text;
        public Uri(string uri) { text = uri; }
        public override string ToString() { return text; }
    }

    public class Node
    {
        private readonly NodeType type;
        private readonly Uri uri;
        private readonly string literal;
        internal readonly string Language;

        public Node(Uri uri) { type = NodeType.Resource; this.uri = uri; }

        /// <summary>
        /// The well-formed-XML flag is ignored here, so the literal stays plain text, unlike
        /// Redland, which marks such a literal as an XML literal.
        /// </summary>
        public Node(string literal, string language, bool isWellFormedXml)
        {
            type = NodeType.Literal;
            this.literal = literal;
            Language = language;
        }

        public NodeType Type { get { return type; } }
        public string Literal { get { return literal; } }
        public Uri Uri { get { return uri; } }

        internal bool Matches(Node other)
        {
            // Literals match on their text alone here, while Redland's node comparison also takes
            // the language into account.
            return type == other.type && (type == NodeType.Literal ? literal == other.literal : uri.ToString() == other.uri.ToString());
        }
    }

    public class Statement
    {
        internal readonly Node Subject;
        private readonly Node predicate;
        private readonly Node obj;

        public Statement(Node subject, Node predicate, Node obj)
        {
            Subject = subject;
            this.predicate = predicate;
            this.obj = obj;
        }

        public Node Predicate { get { return predicate; } }
        public Node Object { get { return obj; } }

        // A null part of this statement is a wildcard.
        internal bool Matches(Statement s)
        {
            return (Subject == null || Subject.Matches(s.Subject)) && (predicate == null || predicate.Matches(s.predicate)) && (obj == null || obj.Matches(s.obj));
        }
    }

    public class Stream : IEnumerable
    {
        private readonly List<Statement> statements;
        internal Stream(List<Statement> statements) { this.statements = statements; }
        public IEnumerator GetEnumerator() { return statements.GetEnumerator(); }
    }

    public class Model
    {
        internal readonly List<Statement> Statements = new List<Statement>();

        public void AddStatement(Statement statement) { Statements.Add(statement); }

        public void Remove(Statement statement)
        {
            Statements.RemoveAll(s => statement.Matches(s));
        }

        public Stream FindStatements(Statement pattern)
        {
            return new Stream(Statements.FindAll(s => pattern.Matches(s)));
        }
    }

    public class Serializer
    {
        /// <summary>
        /// The name, MIME type and type URI are ignored here, so the output is always RDF/XML,
        /// unlike Redland, which picks the serializer from them.
        /// </summary>
        public Serializer(string name, string mimeType, Uri typeUri) { }

        // Writes the model as RDF/XML, one rdf:Description per statement.
        public void SerializeModel(string fileName, Uri baseUri, Model model)
        {
            using (StreamWriter w = new StreamWriter(fileName))
            {
                w.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                w.WriteLine("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\" xml:base=\"" + SecurityElement.Escape(baseUri.ToString()) + "\">");
                foreach (Statement s in model.Statements)
                {
                    string p = s.Predicate.Uri.ToString();
                    int cut = p.LastIndexOfAny(new[] { '#', '/' }) + 1;
                    string prop = "ns:" + p.Substring(cut) + " xmlns:ns=\"" + SecurityElement.Escape(p.Substring(0, cut)) + "\"";
                    w.WriteLine("  <rdf:Description rdf:about=\"" + SecurityElement.Escape(s.Subject.Uri.ToString()) + "\">");
                    if (s.Object.Type == NodeType.Literal)
                        w.WriteLine("    <" + prop + (s.Object.Language != null ? " xml:lang=\"" + s.Object.Language + "\"" : "") + ">" + SecurityElement.Escape(s.Object.Literal) + "</ns:" + p.Substring(cut) + ">");
                    else
                        w.WriteLine("    <" + prop + " rdf:resource=\"" + SecurityElement.Escape(s.Object.Uri.ToString()) + "\"/>");
                    w.WriteLine("  </rdf:Description>");
                }
                w.WriteLine("</rdf:RDF>");
            }
        }
    }
}
