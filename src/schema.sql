-- Tables of camadaDados, spelled as its SQL spells them. Loaded by db/start.sh; safe to load again.
-- Day columns are DATE, so a 'yyyy-MM-dd' text matches on that day; Evento.Hora is DATETIME because
-- it is read back as a DateTime. AES_ENCRYPT output goes into VARBINARY columns.

CREATE TABLE IF NOT EXISTS Escritorio (
    Nome VARCHAR(100),
    Cnpj_Cpf VARCHAR(20),
    DataExpiracao DATE,
    Status VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS GrupoUsuario (
    CodGrupoUsu INT AUTO_INCREMENT PRIMARY KEY,
    NomeGrupoUsu VARCHAR(60),
    StatusGrupoUsu VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS Usuario (
    CodUsuario INT AUTO_INCREMENT PRIMARY KEY,
    CodGrupoUsu INT,
    Nome VARCHAR(100),
    Login VARCHAR(50),
    Senha VARBINARY(255),
    Nivel VARCHAR(30),
    Status VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS Cliente (
    CodCliente INT AUTO_INCREMENT PRIMARY KEY,
    Nome VARCHAR(150),
    Rua VARCHAR(150),
    Numero VARCHAR(20),
    Bairro VARCHAR(100),
    Cep VARCHAR(10),
    Cidade VARCHAR(100),
    Estado VARCHAR(2),
    Cnpj_Cpf VARCHAR(20),
    Nire VARCHAR(20),
    Cicad VARCHAR(20),
    EnqFederal VARCHAR(50),
    Status VARCHAR(20),
    NomeAdmin VARCHAR(150),
    CpfAdmin VARCHAR(20),
    CodSimples VARCHAR(20),
    ValCertPj VARCHAR(20),
    ValCertPf VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS LoginSenha (
    CodLogin INT AUTO_INCREMENT PRIMARY KEY,
    CodCliente INT,
    Orgao VARCHAR(100),
    Login VARCHAR(100),
    Senha VARBINARY(255),
    Obs VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS Agenda (
    CodAgenda INT AUTO_INCREMENT PRIMARY KEY,
    Nome VARCHAR(150),
    Ddd VARCHAR(5),
    Numero VARCHAR(20),
    Celular VARCHAR(20),
    Email VARCHAR(150),
    Contato VARCHAR(150),
    Obs VARCHAR(255),
    Tipo VARCHAR(30)
);

CREATE TABLE IF NOT EXISTS AgendaTributaria (
    CodAgendaTributaria INT AUTO_INCREMENT PRIMARY KEY,
    Prazo DATE,
    Descricao VARCHAR(255),
    Competencia VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS Aniversario (
    CodAniver INT AUTO_INCREMENT PRIMARY KEY,
    Nome VARCHAR(150),
    Nascimento DATE,
    Obs VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS Certidao (
    CodCertidao INT AUTO_INCREMENT PRIMARY KEY,
    CodCliente INT,
    Alvara DATE,
    AlvaraIndeterminado TINYINT(1),
    Vigilancia DATE,
    VigilanciaNo TINYINT(1),
    Bombeiro DATE,
    BombeiroNo TINYINT(1),
    Outros DATE,
    OutrosObs VARCHAR(255) NULL,
    OutrosNo TINYINT(1),
    Federal DATE,
    Estadual DATE,
    EstadualNo TINYINT(1),
    Municipal DATE,
    Fgts DATE
);

CREATE TABLE IF NOT EXISTS Evento (
    CodEvento INT AUTO_INCREMENT PRIMARY KEY,
    Data DATE,
    Hora DATETIME,
    Nome VARCHAR(150),
    Descricao VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS Processo (
    CodProcesso INT AUTO_INCREMENT PRIMARY KEY,
    Cliente VARCHAR(150),
    DataInicio DATE,
    Descricao VARCHAR(255),
    Acompanhamento VARCHAR(255),
    Honorario DECIMAL(12,2),
    Adiantamento DECIMAL(12,2),
    Custas DECIMAL(12,2),
    Pendencia VARCHAR(255),
    Status VARCHAR(20),
    DataFim VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS Retencao (
    CodRetencao INT AUTO_INCREMENT PRIMARY KEY,
    CodCliente INT,
    CnpjCpfPrestador VARCHAR(20),
    NomePrestador VARCHAR(150),
    NrNf VARCHAR(20),
    Data DATE,
    NomeImposto VARCHAR(50),
    ValorBrutoNf DECIMAL(12,2),
    ValorRetido DECIMAL(12,2),
    Obs VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS Tarefa (
    CodTarefa INT AUTO_INCREMENT PRIMARY KEY,
    DataSolicitacao DATE,
    NomeSolicitante VARCHAR(100),
    CodGrupoUsuSolicitante INT,
    CodGrupoUsuSolicitado INT,
    Tarefa VARCHAR(255),
    Prazo DATE,
    StatusSolicitado VARCHAR(30),
    DataConclusao VARCHAR(20),
    BaixaSolicitante VARCHAR(10)
);
