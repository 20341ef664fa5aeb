/*
 * Parses the stamp settings from the app setting "talsalia.conexaoperito.assinatura.carimbo", or
 * from a built-in default string when it is blank or cannot be read, into a name-to-value
 * dictionary. imagem and the four integer coordinates read from it, each falling back to its own
 * default when its key is missing or its value does not convert.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace ConexaoPerito.Codigo {
    public class DadosCarimbo {
        private Dictionary<string, string> _dados = new Dictionary<string, string>();

        public bool imagem {
            get {
                // True only for "sim" in any case and spacing; string.Concat turns a null value
                // into "" first. A missing key yields the default "sim".
                return "sim" == string.Concat(getValor("imagem", "sim"), "").Trim().ToLower();
            }
        }

        /// <summary>
        /// The value must convert to int: "250.5" or "abc" throws inside getValor and yields 250.
        /// </summary>
        public int llx {
            get {
                return getValor("llx", 250);
            }
        }

        public int lly {
            get {
                return getValor("lly", 0);
            }
        }

        public int urx {
            get {
                return getValor("urx", 500);
            }
        }

        public int ury {
            get {
                return getValor("ury", 150);
            }
        }
        public DadosCarimbo() {
            // The setting is a list of "name=value" items joined by ';'. Empty items are skipped,
            // and names are trimmed and lower-cased so lookups ignore spaces and case.
            foreach (string texto in getTextoConfig().Split(';').Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => p.Trim())) {
                // Splitting on '=' and rejoining in valor keeps later '=' in the value: "a=b=c"
                // gives name "a" and value "b=c".
                string[] partes = texto.Split('=');
                string nome = nomeItem(partes).Trim().ToLower();
                // A repeated name keeps its last value.
                if (_dados.ContainsKey(nome))
                    _dados[nome] = valor(partes);
                else
                    _dados.Add(nome, valor(partes));
            }
        }

        private string getTextoConfig() {
            string configPadrao = "imagem=sim;llx=250;lly=0;urx=500;ury=150";
            try {
                string retorno = ConfigurationManager.AppSettings["talsalia.conexaoperito.assinatura.carimbo"];
                return (string.IsNullOrWhiteSpace(retorno)) ? configPadrao : retorno.Trim();
            } catch {
                return configPadrao;
            }
        }
        private string nomeItem(string[] partes) {
            return partes[0];
        }

        /// <summary>
        /// An item with no '=' gets "", so a bare "imagem" makes imagem false.
        /// </summary>
        private string valor(string[] partes) {
            if (partes.Length > 1) {
                string retorno = null;
                for (int i = 1; i < partes.Length; i++) {
                    if (retorno != null)
                        retorno += "=";
                    retorno += partes[i];
                }
                return retorno.TrimStart();
            }
            return "";
        }

        /// <summary>
        /// A missing key throws KeyNotFoundException, caught here like a failed conversion, so the
        /// default is returned.
        /// </summary>
        private TipoRetorno getValor<TipoRetorno>(string nome, TipoRetorno valorPadrao) {
            try {
                return (TipoRetorno)Convert.ChangeType(_dados[nome], typeof(TipoRetorno));
            } catch {
                return valorPadrao;
            }
        }
    }
}
