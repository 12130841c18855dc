// Part of the stand-in EF6 provider for PostgreSQL: writes SQL for EF's command trees.
// Every relational expression becomes a FROM item (a table, or a parenthesised SELECT) whose
// columns are known by the property path they hold ("Extent1.Name"); sort keys travel along as
// extra columns, so an outer SELECT can still order by them. Values become parameters.
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace EFPostgres
{
    internal sealed class PgSqlGenerator
    {
        private sealed class Rel
        {
            public string Sql;
            public Dictionary<string, string> Cols = new Dictionary<string, string>();
            public List<KeyValuePair<string, bool>> Order = new List<KeyValuePair<string, bool>>();
        }

        private sealed class Binding
        {
            public string Alias;
            public Rel Rel;
        }

        private readonly NpgsqlCommand _command;
        private Dictionary<string, Binding> _scope = new Dictionary<string, Binding>();
        private int _names;

        private PgSqlGenerator(NpgsqlCommand command)
        {
            _command = command;
        }

        public static void Generate(DbCommandTree tree, NpgsqlCommand command)
        {
            var generator = new PgSqlGenerator(command);
            foreach (var p in tree.Parameters)
                command.Parameters.Add(new NpgsqlParameter(p.Key, DbType(p.Value)));
            command.CommandText = generator.Statement(tree);
        }

        private string Statement(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                var rel = Relation(query.Query);
                var alias = Name("t");
                var columns = Leaves(ElementType(query.Query.ResultType)).Select(p => alias + "." + Q(rel.Cols[p]));
                return "SELECT " + string.Join(", ", columns) + " FROM " + rel.Sql + " AS " + alias + OrderBy(alias, rel);
            }
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var table = Table((DbScanExpression)insert.Target.Expression);
                var sets = insert.SetClauses.Cast<DbSetClause>().ToList();
                var sql = sets.Count == 0 ? "INSERT INTO " + table + " DEFAULT VALUES" :
                    "INSERT INTO " + table + " (" + string.Join(", ", sets.Select(s => Q(((DbPropertyExpression)s.Property).Property.Name))) +
                    ") VALUES (" + string.Join(", ", sets.Select(s => Scalar(s.Value))) + ")";
                return sql + Returning(insert.Returning);
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                var target = BindTable(update.Target);
                var sets = update.SetClauses.Cast<DbSetClause>().Select(s => Q(((DbPropertyExpression)s.Property).Property.Name) + " = " + Scalar(s.Value)).ToList();
                if (sets.Count == 0)
                {
                    // Nothing to write but values to read back: a no-op assignment keeps it one UPDATE.
                    var key = ((DbScanExpression)update.Target.Expression).Target.ElementType.KeyMembers[0].Name;
                    sets.Add(Q(key) + " = " + target.Alias + "." + Q(key));
                }
                return "UPDATE " + target.Rel.Sql + " AS " + target.Alias + " SET " + string.Join(", ", sets) +
                       " WHERE " + Scalar(update.Predicate) + Returning(update.Returning);
            }
            var delete = tree as DbDeleteCommandTree;
            if (delete != null)
            {
                var target = BindTable(delete.Target);
                return "DELETE FROM " + target.Rel.Sql + " AS " + target.Alias + " WHERE " + Scalar(delete.Predicate);
            }
            var function = tree as DbFunctionCommandTree;
            if (function != null)
            {
                // Output parameters are not arguments: the function returns them in a first row of its
                // own (see PgFunctionCommand).
                var arguments = function.EdmFunction.Parameters.Where(p => p.Mode == ParameterMode.In).Select(p => "@" + p.Name);
                return "SELECT * FROM " + Q(function.EdmFunction.Schema ?? "public") + "." + Q(function.EdmFunction.Name) +
                       "(" + string.Join(", ", arguments) + ")";
            }
            throw new NotSupportedException("Command tree " + tree.GetType().Name);
        }

        private string Returning(DbExpression returning)
        {
            if (returning == null)
                return string.Empty;
            var row = (DbNewInstanceExpression)returning;
            // EF reads the values back by the model's column names, case and all.
            return " RETURNING " + string.Join(", ", row.Arguments.Select(a => ((DbPropertyExpression)a).Property.Name)
                                                              .Select(n => Q(n) + " AS \"" + n + "\""));
        }

        #region Relations

        private Rel Relation(DbExpression e)
        {
            var saved = new Dictionary<string, Binding>(_scope);
            try
            {
                return RelationCore(e);
            }
            finally
            {
                _scope = saved;
            }
        }

        private Rel RelationCore(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return TableRel((DbScanExpression)e);

                case DbExpressionKind.Filter:
                {
                    var f = (DbFilterExpression)e;
                    var b = Bind(f.Input);
                    return Derived(b, "SELECT " + b.Alias + ".* FROM " + b.Rel.Sql + " AS " + b.Alias + " WHERE " + Scalar(f.Predicate));
                }

                case DbExpressionKind.Project:
                {
                    var p = (DbProjectExpression)e;
                    var b = Bind(p.Input);
                    var rel = new Rel { Order = b.Rel.Order };
                    var columns = new List<string>();
                    foreach (var path in Leaves(p.Projection.ResultType))
                    {
                        var column = Name("c");
                        rel.Cols[path] = column;
                        columns.Add(Leaf(p.Projection, Split(path)) + " AS " + Q(column));
                    }
                    columns.AddRange(b.Rel.Order.Select(o => b.Alias + "." + Q(o.Key) + " AS " + Q(o.Key)));
                    rel.Sql = "(SELECT " + string.Join(", ", columns) + " FROM " + b.Rel.Sql + " AS " + b.Alias + ")";
                    return rel;
                }

                case DbExpressionKind.Sort:
                {
                    var s = (DbSortExpression)e;
                    var b = Bind(s.Input);
                    var keys = SortKeys(s.SortOrder);
                    var rel = Derived(b, "SELECT " + b.Alias + ".*" + keys.Item1 + " FROM " + b.Rel.Sql + " AS " + b.Alias);
                    rel.Order = keys.Item2;
                    return rel;
                }

                case DbExpressionKind.Skip:
                {
                    var s = (DbSkipExpression)e;
                    var b = Bind(s.Input);
                    var keys = SortKeys(s.SortOrder);
                    var rel = new Rel { Cols = b.Rel.Cols, Order = keys.Item2 };
                    rel.Sql = "(SELECT " + b.Alias + ".*" + keys.Item1 + " FROM " + b.Rel.Sql + " AS " + b.Alias +
                              " ORDER BY " + string.Join(", ", keys.Item2.Select(o => Q(o.Key) + (o.Value ? " DESC" : ""))) +
                              " OFFSET " + Scalar(s.Count) + ")";
                    return rel;
                }

                case DbExpressionKind.Limit:
                {
                    var l = (DbLimitExpression)e;
                    var b = new Binding { Alias = Name("t"), Rel = Relation(l.Argument) };
                    var rel = Derived(b, "SELECT " + b.Alias + ".* FROM " + b.Rel.Sql + " AS " + b.Alias + OrderBy(b.Alias, b.Rel) + " LIMIT " + Scalar(l.Limit));
                    rel.Order = b.Rel.Order;
                    return rel;
                }

                case DbExpressionKind.Distinct:
                {
                    var b = new Binding { Alias = Name("t"), Rel = Relation(((DbDistinctExpression)e).Argument) };
                    var rel = new Rel { Cols = b.Rel.Cols };
                    rel.Sql = "(SELECT DISTINCT " + string.Join(", ", b.Rel.Cols.Values.Select(c => b.Alias + "." + Q(c) + " AS " + Q(c))) +
                              " FROM " + b.Rel.Sql + " AS " + b.Alias + ")";
                    return rel;
                }

                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                {
                    var j = (DbJoinExpression)e;
                    var left = Bind(j.Left);
                    var right = Bind(j.Right);
                    var join = e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " :
                               e.ExpressionKind == DbExpressionKind.LeftOuterJoin ? " LEFT OUTER JOIN " : " FULL OUTER JOIN ";
                    return Combined(e, new[] { left, right }, left.Rel.Sql + " AS " + left.Alias + join + right.Rel.Sql + " AS " + right.Alias +
                                                              " ON " + Scalar(j.JoinCondition));
                }

                case DbExpressionKind.CrossJoin:
                {
                    var bindings = ((DbCrossJoinExpression)e).Inputs.Select(Bind).ToList();
                    return Combined(e, bindings, string.Join(" CROSS JOIN ", bindings.Select(b => b.Rel.Sql + " AS " + b.Alias)));
                }

                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                {
                    var a = (DbApplyExpression)e;
                    var input = Bind(a.Input);
                    var apply = Bind(a.Apply);
                    var lateral = apply.Rel.Sql.StartsWith("(") ? apply.Rel.Sql : "(SELECT * FROM " + apply.Rel.Sql + ")";
                    var from = input.Rel.Sql + " AS " + input.Alias +
                               (e.ExpressionKind == DbExpressionKind.CrossApply ? " CROSS JOIN LATERAL " + lateral + " AS " + apply.Alias
                                                                                  : " LEFT JOIN LATERAL " + lateral + " AS " + apply.Alias + " ON TRUE");
                    return Combined(e, new[] { input, apply }, from);
                }

                case DbExpressionKind.GroupBy:
                {
                    var g = (DbGroupByExpression)e;
                    var b = new Binding { Alias = Name("t"), Rel = Relation(g.Input.Expression) };
                    _scope[g.Input.VariableName] = b;
                    _scope[g.Input.GroupVariableName] = b;
                    var names = ((RowType)ElementType(g.ResultType).EdmType).Properties;
                    var keys = g.Keys.Select(Scalar).ToList();
                    var values = keys.Concat(g.Aggregates.Select(Aggregate)).ToList();
                    var rel = new Rel();
                    var columns = new List<string>();
                    for (int i = 0; i < values.Count; i++)
                    {
                        var column = Name("c");
                        rel.Cols[names[i].Name] = column;
                        columns.Add(values[i] + " AS " + Q(column));
                    }
                    rel.Sql = "(SELECT " + string.Join(", ", columns) + " FROM " + b.Rel.Sql + " AS " + b.Alias +
                              (keys.Count > 0 ? " GROUP BY " + string.Join(", ", keys) : "") + ")";
                    return rel;
                }

                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                {
                    var s = (DbBinaryExpression)e;
                    var op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                    var paths = Leaves(ElementType(e.ResultType));
                    var rel = new Rel();
                    foreach (var path in paths)
                        rel.Cols[path] = Name("c");
                    var parts = new[] { s.Left, s.Right }.Select(side =>
                    {
                        var r = Relation(side);
                        var alias = Name("t");
                        var sidePaths = Leaves(ElementType(side.ResultType));
                        return "SELECT " + string.Join(", ", paths.Select((p, i) => alias + "." + Q(r.Cols[sidePaths[i]]) + " AS " + Q(rel.Cols[p]))) +
                               " FROM " + r.Sql + " AS " + alias;
                    }).ToList();
                    rel.Sql = "(" + parts[0] + op + parts[1] + ")";
                    return rel;
                }

                case DbExpressionKind.NewInstance:
                {
                    // A collection written out element by element, such as {1}.
                    var n = (DbNewInstanceExpression)e;
                    var paths = Leaves(ElementType(e.ResultType));
                    var rel = new Rel();
                    foreach (var path in paths)
                        rel.Cols[path] = Name("c");
                    var rows = n.Arguments.Select(a => "SELECT " + string.Join(", ", paths.Select(p => Leaf(a, Split(p)) + " AS " + Q(rel.Cols[p])))).ToList();
                    rel.Sql = rows.Count == 0
                        ? "(SELECT " + string.Join(", ", paths.Select(p => "NULL AS " + Q(rel.Cols[p]))) + " WHERE FALSE)"
                        : "(" + string.Join(" UNION ALL ", rows) + ")";
                    return rel;
                }
            }
            throw new NotSupportedException("Relational expression " + e.ExpressionKind);
        }

        private Binding Bind(DbExpressionBinding binding)
        {
            var b = new Binding { Alias = Name("t"), Rel = Relation(binding.Expression) };
            _scope[binding.VariableName] = b;
            return b;
        }

        private Binding BindTable(DbExpressionBinding binding)
        {
            var b = new Binding { Alias = Name("t"), Rel = TableRel((DbScanExpression)binding.Expression) };
            _scope[binding.VariableName] = b;
            return b;
        }

        private static Rel TableRel(DbScanExpression scan)
        {
            var rel = new Rel { Sql = Table(scan) };
            foreach (var p in scan.Target.ElementType.Members.OfType<EdmProperty>())
                rel.Cols[p.Name] = p.Name.ToLowerInvariant();
            return rel;
        }

        private static string Table(DbScanExpression scan)
        {
            return Q(scan.Target.Schema ?? "public") + "." + Q(scan.Target.Table ?? scan.Target.Name);
        }

        private static Rel Derived(Binding input, string select)
        {
            return new Rel { Sql = "(" + select + ")", Cols = input.Rel.Cols };
        }

        /// <summary>
        /// A join or apply: its rows have one member per input, named as in the result type.
        /// </summary>
        private Rel Combined(DbExpression e, IList<Binding> inputs, string from)
        {
            var members = ((RowType)ElementType(e.ResultType).EdmType).Properties;
            var rel = new Rel();
            var columns = new List<string>();
            for (int i = 0; i < inputs.Count; i++)
            {
                foreach (var c in inputs[i].Rel.Cols)
                {
                    var column = Name("c");
                    rel.Cols[Join(members[i].Name, c.Key)] = column;
                    columns.Add(inputs[i].Alias + "." + Q(c.Value) + " AS " + Q(column));
                }
            }
            rel.Sql = "(SELECT " + string.Join(", ", columns) + " FROM " + from + ")";
            return rel;
        }

        private Tuple<string, List<KeyValuePair<string, bool>>> SortKeys(IEnumerable<DbSortClause> clauses)
        {
            var select = string.Empty;
            var order = new List<KeyValuePair<string, bool>>();
            foreach (var clause in clauses)
            {
                var column = Name("o");
                select += ", " + Scalar(clause.Expression) + " AS " + Q(column);
                order.Add(new KeyValuePair<string, bool>(column, !clause.Ascending));
            }
            return Tuple.Create(select, order);
        }

        private static string OrderBy(string alias, Rel rel)
        {
            return rel.Order.Count == 0 ? string.Empty
                : " ORDER BY " + string.Join(", ", rel.Order.Select(o => alias + "." + Q(o.Key) + (o.Value ? " DESC" : "")));
        }

        #endregion

        #region Scalars

        /// <summary>
        /// The SQL of the primitive value at path inside the value of e.
        /// </summary>
        private string Leaf(DbExpression e, List<string> path)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.VariableReference:
                {
                    var b = _scope[((DbVariableReferenceExpression)e).VariableName];
                    return b.Alias + "." + Q(b.Rel.Cols[string.Join(".", path)]);
                }
                case DbExpressionKind.Property:
                {
                    var p = (DbPropertyExpression)e;
                    path.Insert(0, p.Property.Name);
                    return Leaf(p.Instance, path);
                }
                case DbExpressionKind.NewInstance:
                    if (path.Count > 0)
                    {
                        var n = (DbNewInstanceExpression)e;
                        var members = ((StructuralType)e.ResultType.EdmType).Members;
                        var index = members.IndexOf(members[path[0]]);
                        return Leaf(n.Arguments[index], path.Skip(1).ToList());
                    }
                    break;
                case DbExpressionKind.Null:
                    return Null(LeafType(e.ResultType, path));
                case DbExpressionKind.Case:
                    if (path.Count > 0)
                    {
                        var c = (DbCaseExpression)e;
                        var sql = "CASE";
                        for (int i = 0; i < c.When.Count; i++)
                            sql += " WHEN " + Scalar(c.When[i]) + " THEN " + Leaf(c.Then[i], path.ToList());
                        return sql + " ELSE " + Leaf(c.Else, path.ToList()) + " END";
                    }
                    break;
                case DbExpressionKind.Treat:
                    return Leaf(((DbTreatExpression)e).Argument, path);
                case DbExpressionKind.Element:
                {
                    var rel = Relation(((DbElementExpression)e).Argument);
                    var alias = Name("t");
                    var key = string.Join(".", path);
                    var column = rel.Cols.ContainsKey(key) ? rel.Cols[key] : rel.Cols.Values.Single();
                    return "(SELECT " + alias + "." + Q(column) + " FROM " + rel.Sql + " AS " + alias + OrderBy(alias, rel) + " LIMIT 1)";
                }
            }
            if (path.Count == 0)
                return Scalar(e);
            throw new NotSupportedException("Member access on " + e.ExpressionKind);
        }

        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                case DbExpressionKind.Element:
                    return Leaf(e, new List<string>());
                case DbExpressionKind.Constant:
                    return Constant((DbConstantExpression)e);
                case DbExpressionKind.Null:
                    return Null(e.ResultType);
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Plus: return Arithmetic(e, " + ");
                case DbExpressionKind.Minus: return Arithmetic(e, " - ");
                case DbExpressionKind.Multiply: return Arithmetic(e, " * ");
                case DbExpressionKind.Divide: return Arithmetic(e, " / ");
                case DbExpressionKind.Modulo: return Arithmetic(e, " % ");
                case DbExpressionKind.UnaryMinus:
                    return "(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                {
                    var argument = ((DbIsNullExpression)e).Argument;
                    // A row is null when its first member is: joins and applies give all or none.
                    var first = Leaves(argument.ResultType)[0];
                    return "(" + Leaf(argument, Split(first)) + " IS NULL)";
                }
                case DbExpressionKind.Case:
                {
                    var c = (DbCaseExpression)e;
                    var sql = "CASE";
                    for (int i = 0; i < c.When.Count; i++)
                        sql += " WHEN " + Scalar(c.When[i]) + " THEN " + Scalar(c.Then[i]);
                    return sql + " ELSE " + Scalar(c.Else) + " END";
                }
                case DbExpressionKind.Cast:
                    return "CAST(" + Scalar(((DbCastExpression)e).Argument) + " AS " + StoreType(e.ResultType) + ")";
                case DbExpressionKind.Like:
                {
                    var l = (DbLikeExpression)e;
                    var escape = l.Escape as DbConstantExpression;
                    return "(" + Scalar(l.Argument) + " LIKE " + Scalar(l.Pattern) +
                           (escape != null && escape.Value is string && ((string)escape.Value).Length == 1
                               ? " ESCAPE '" + ((string)escape.Value).Replace("'", "''") + "'" : "") + ")";
                }
                case DbExpressionKind.Function:
                {
                    var f = (DbFunctionExpression)e;
                    return Function(f.Function, f.Arguments.Select(Scalar).ToList());
                }
                case DbExpressionKind.IsEmpty:
                {
                    var rel = Relation(((DbIsEmptyExpression)e).Argument);
                    return "(NOT EXISTS (SELECT 1 FROM " + rel.Sql + " AS " + Name("t") + "))";
                }
                case DbExpressionKind.In:
                {
                    var i = (DbInExpression)e;
                    return "(" + Scalar(i.Item) + " IN (" + string.Join(", ", i.List.Select(Scalar)) + "))";
                }
                case DbExpressionKind.Any:
                case DbExpressionKind.All:
                {
                    var q = (DbQuantifierExpression)e;
                    var saved = new Dictionary<string, Binding>(_scope);
                    var b = Bind(q.Input);
                    var predicate = Scalar(q.Predicate);
                    _scope = saved;
                    return e.ExpressionKind == DbExpressionKind.Any
                        ? "(EXISTS (SELECT 1 FROM " + b.Rel.Sql + " AS " + b.Alias + " WHERE " + predicate + "))"
                        : "(NOT EXISTS (SELECT 1 FROM " + b.Rel.Sql + " AS " + b.Alias + " WHERE NOT (" + predicate + ")))";
                }
            }
            throw new NotSupportedException("Expression " + e.ExpressionKind);
        }

        private string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Scalar(b.Left) + op + Scalar(b.Right) + ")";
        }

        private string Arithmetic(DbExpression e, string op)
        {
            var a = (DbArithmeticExpression)e;
            return "(" + Scalar(a.Arguments[0]) + op + Scalar(a.Arguments[1]) + ")";
        }

        private string Aggregate(DbAggregate aggregate)
        {
            var f = (DbFunctionAggregate)aggregate;
            var argument = (f.Distinct ? "DISTINCT " : "") + string.Join(", ", f.Arguments.Select(Scalar));
            var name = f.Function.Name == "BigCount" ? "COUNT" : f.Function.Name.ToUpperInvariant();
            // PostgreSQL widens sums and counts; EF reads the type it asked for.
            return "CAST(" + name + "(" + argument + ") AS " + StoreType(f.ResultType) + ")";
        }

        private static string Function(EdmFunction function, IList<string> a)
        {
            if (function.NamespaceName != "Edm")
                return Q(function.Schema ?? "public") + "." + Q(function.Name) + "(" + string.Join(", ", a) + ")";
            switch (function.Name)
            {
                case "Concat": return "(" + a[0] + " || " + a[1] + ")";
                case "Trim": return "btrim(" + a[0] + ")";
                case "LTrim": return "ltrim(" + a[0] + ")";
                case "RTrim": return "rtrim(" + a[0] + ")";
                case "ToLower": return "lower(" + a[0] + ")";
                case "ToUpper": return "upper(" + a[0] + ")";
                case "Length": return "char_length(" + a[0] + ")";
                case "IndexOf": return "strpos(" + a[1] + ", " + a[0] + ")";
                case "Contains": return "(strpos(" + a[0] + ", " + a[1] + ") > 0)";
                case "StartsWith": return "(strpos(" + a[0] + ", " + a[1] + ") = 1)";
                case "EndsWith": return "(right(" + a[0] + ", char_length(" + a[1] + ")) = " + a[1] + ")";
                case "Substring": return "substr(" + string.Join(", ", a) + ")";
                case "Left": return "left(" + a[0] + ", " + a[1] + ")";
                case "Right": return "right(" + a[0] + ", " + a[1] + ")";
                case "Replace": return "replace(" + string.Join(", ", a) + ")";
                case "Reverse": return "reverse(" + a[0] + ")";
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "(now() AT TIME ZONE 'UTC')";
                case "Year": case "Month": case "Day": case "Hour": case "Minute":
                    return "CAST(EXTRACT(" + function.Name.ToUpperInvariant() + " FROM " + a[0] + ") AS int4)";
                case "Second": return "CAST(floor(EXTRACT(SECOND FROM " + a[0] + ")) AS int4)";
                case "TruncateTime": return "date_trunc('day', " + a[0] + ")";
                case "AddYears": case "AddMonths": case "AddDays": case "AddHours": case "AddMinutes": case "AddSeconds":
                    return "(" + a[0] + " + " + a[1] + " * INTERVAL '1 " + function.Name.Substring(3, function.Name.Length - 4).ToLowerInvariant() + "')";
                case "Abs": return "abs(" + a[0] + ")";
                case "Ceiling": return "ceil(" + a[0] + ")";
                case "Floor": return "floor(" + a[0] + ")";
                case "Round": return "round(" + string.Join(", ", a) + ")";
                case "Power": return "power(" + a[0] + ", " + a[1] + ")";
                case "NewGuid": return "gen_random_uuid()";
            }
            throw new NotSupportedException("Function Edm." + function.Name);
        }

        private string Constant(DbConstantExpression c)
        {
            var v = c.Value;
            if (v is bool)
                return (bool)v ? "TRUE" : "FALSE";
            if (v is int)
                return ((int)v).ToString(CultureInfo.InvariantCulture);
            if (v is short || v is long || v is byte || v is decimal)
                return "CAST(" + Convert.ToString(v, CultureInfo.InvariantCulture) + " AS " + StoreType(c.ResultType) + ")";
            var name = Name("p");
            _command.Parameters.Add(new NpgsqlParameter(name, DbType(c.ResultType)) { Value = v });
            return "@" + name;
        }

        private static string Null(TypeUsage type)
        {
            return type.EdmType is PrimitiveType ? "CAST(NULL AS " + StoreType(type) + ")" : "NULL";
        }

        #endregion

        #region Types and names

        private static TypeUsage ElementType(TypeUsage collection)
        {
            return ((CollectionType)collection.EdmType).TypeUsage;
        }

        /// <summary>
        /// The paths of the primitive members of a type, in order: "" for a primitive type itself.
        /// </summary>
        private static List<string> Leaves(TypeUsage type)
        {
            var structural = type.EdmType as StructuralType;
            if (structural == null)
                return new List<string> { string.Empty };
            return structural.Members.OfType<EdmProperty>().SelectMany(p => Leaves(p.TypeUsage).Select(l => Join(p.Name, l))).ToList();
        }

        private static TypeUsage LeafType(TypeUsage type, List<string> path)
        {
            foreach (var member in path)
                type = ((StructuralType)type.EdmType).Members[member].TypeUsage;
            return type;
        }

        private static string Join(string prefix, string path)
        {
            return path.Length == 0 ? prefix : prefix + "." + path;
        }

        private static List<string> Split(string path)
        {
            return path.Length == 0 ? new List<string>() : path.Split('.').ToList();
        }

        private string Name(string prefix)
        {
            return prefix + (++_names).ToString(CultureInfo.InvariantCulture);
        }

        private static string Q(string name)
        {
            // This stub lowercases every identifier before quoting it, so mixed-case names in the
            // model only match lowercase tables and columns in the database. Npgsql's own EF6
            // provider keeps the identifier's case inside the quotes.
            return "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }

        private static PrimitiveTypeKind Kind(TypeUsage type)
        {
            var enumType = type.EdmType as EnumType;
            return enumType != null ? enumType.UnderlyingType.PrimitiveTypeKind : ((PrimitiveType)type.EdmType).PrimitiveTypeKind;
        }

        private static string StoreType(TypeUsage type)
        {
            switch (Kind(type))
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Guid: return "uuid";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Time: return "interval";
                case PrimitiveTypeKind.Binary: return "bytea";
                default: return "text";
            }
        }

        private static NpgsqlDbType DbType(TypeUsage type)
        {
            switch (Kind(type))
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Interval;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                default: return NpgsqlDbType.Text;
            }
        }

        #endregion
    }
}
