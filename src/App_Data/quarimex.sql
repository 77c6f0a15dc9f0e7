-- quarimex: the stored procedures of the login front end, as PostgreSQL functions of schema "quarimex$2013",
-- with their tables and seed data. The SQL Server stand-in (stubs/SqlServer) turns each call
-- quarimex$2013..proc args into SELECT * FROM "quarimex$2013"."proc"(args).
CREATE SCHEMA "quarimex$2013";
SET search_path = "quarimex$2013";
DO $$ BEGIN EXECUTE format('ALTER DATABASE %I SET search_path = "quarimex$2013"', current_database()); END $$;

CREATE TABLE sistema (organizacion varchar(80), sistema varchar(80), modelo varchar(3));
CREATE TABLE recursos (nrec integer PRIMARY KEY, prefijo varchar(20), subfijo varchar(20));
CREATE TABLE usuarios (
    nusr      serial PRIMARY KEY,
    usuario   varchar(12) UNIQUE NOT NULL,
    password  varchar(12) NOT NULL,
    clave     varchar(12) NOT NULL,          -- unblock key
    nomu      varchar(80) NOT NULL,
    nrec      integer NOT NULL REFERENCES recursos,
    nmod      integer NOT NULL,
    bloqueado boolean NOT NULL DEFAULT false,
    cambiar   boolean NOT NULL DEFAULT false,
    sesion    varchar(80)                    -- the session that holds the user, NULL when free
);
CREATE TABLE cuerpos (pantalla varchar(40) PRIMARY KEY, atributos text NOT NULL);
CREATE TABLE avisos (orden integer PRIMARY KEY, linea text NOT NULL);
CREATE TABLE menu (
    nmod integer, orden integer, nivel varchar(1), texto varchar(60), pagina varchar(40), carpeta varchar(20),
    dato6 varchar(20) DEFAULT '', dato7 varchar(20) DEFAULT '', tipo varchar(1), objeto varchar(40) DEFAULT '',
    PRIMARY KEY (nmod, orden)
);
CREATE TABLE logprop (
    NLOG text DEFAULT '', CAPT text DEFAULT '', CAPA text DEFAULT '', BAKI text DEFAULT '', BAKC text DEFAULT '',
    BORC text DEFAULT '', BORS text DEFAULT '', BORZ text DEFAULT '', LETT text DEFAULT '', LETC text DEFAULT '',
    LETZ text DEFAULT '', LETB text DEFAULT '', IMAG text DEFAULT '', AIMA text DEFAULT '', TXTE text DEFAULT '',
    AENT text DEFAULT '', TXTC text DEFAULT '', ACUE text DEFAULT '', TXTP text DEFAULT '', APIE text DEFAULT '',
    HEIG text DEFAULT '', WIDT text DEFAULT '', MODE text DEFAULT '', MODA text DEFAULT '', MSSU text DEFAULT '',
    ULNG text DEFAULT '', UMAX text DEFAULT '', UCLR text DEFAULT '', ULEC text DEFAULT '', UBRC text DEFAULT '',
    UBRS text DEFAULT '', UBRZ text DEFAULT '', MSSP text DEFAULT '', PLNG text DEFAULT '', PMAX text DEFAULT '',
    PCLR text DEFAULT '', PLEC text DEFAULT '', PBRC text DEFAULT '', PBRS text DEFAULT '', PBRZ text DEFAULT '',
    XPOS text DEFAULT '', TPOS text DEFAULT '', POSI text DEFAULT '', PTOP text DEFAULT '', PRIG text DEFAULT '',
    PBOT text DEFAULT '', PLEF text DEFAULT ''
);

-- look-ups
CREATE FUNCTION "dt_a$$_$zlogprop"(clave text) RETURNS SETOF logprop LANGUAGE sql AS $$ SELECT * FROM logprop $$;
CREATE FUNCTION "dt_a$_a$e$scr001"(fin text, clave text) RETURNS TABLE (atributos text) LANGUAGE sql AS
    $$ SELECT atributos FROM cuerpos WHERE pantalla = 'scr001' $$;
CREATE FUNCTION "dt_a$_a$e$scr002"(fin text, clave text) RETURNS TABLE (atributos text) LANGUAGE sql AS
    $$ SELECT atributos FROM cuerpos WHERE pantalla = 'scr002' $$;
CREATE FUNCTION "dt_i$_i$zbody"(pagina text, clave text) RETURNS TABLE (atributos text) LANGUAGE sql AS
    $$ SELECT atributos FROM cuerpos WHERE pantalla = pagina $$;
CREATE FUNCTION "dt_a$$_$org"() RETURNS TABLE (organizacion varchar) LANGUAGE sql AS $$ SELECT organizacion FROM sistema $$;
CREATE FUNCTION "dt_a$$_$sis"() RETURNS TABLE (sistema varchar) LANGUAGE sql AS $$ SELECT sistema FROM sistema $$;
CREATE FUNCTION "dt_a$$_$fech"() RETURNS TABLE (fecha text) LANGUAGE sql AS $$ SELECT to_char(current_date, 'DD/MM/YYYY') $$;
CREATE FUNCTION "dt_a$_z$zzmodsis"(clave text) RETURNS TABLE (modelo varchar) LANGUAGE sql AS $$ SELECT modelo FROM sistema $$;
CREATE FUNCTION "dt_a$_z$zzselrec"(p_nusr integer) RETURNS TABLE (prefijo varchar, subfijo varchar) LANGUAGE sql AS
    $$ SELECT r.prefijo, r.subfijo FROM usuarios u JOIN recursos r ON r.nrec = u.nrec WHERE u.nusr = p_nusr $$;
CREATE FUNCTION "dt_a$$_$selrec"(p_nrec integer) RETURNS TABLE (prefijo varchar, subfijo varchar) LANGUAGE sql AS
    $$ SELECT prefijo, subfijo FROM recursos WHERE nrec = p_nrec $$;
CREATE FUNCTION "dt_a$_a$f$scr004"(clave text) RETURNS TABLE (linea text) LANGUAGE sql AS
    $$ SELECT linea FROM avisos ORDER BY orden $$;
CREATE FUNCTION "dt_a$_z$zzmenu"(p_nmod integer) RETURNS TABLE (orden integer, nivel varchar, texto varchar, pagina varchar,
    carpeta varchar, dato6 varchar, dato7 varchar, tipo varchar, objeto varchar) LANGUAGE sql AS
    $$ SELECT orden, nivel, texto, pagina, carpeta, dato6, dato7, tipo, objeto FROM menu WHERE nmod = p_nmod ORDER BY orden $$;

-- login rules: USUARIO, PASSWORD, BLOQUEA, OCUPADO, CAMBIAR, else CORRECTO and the session is recorded
CREATE FUNCTION "dt_a$$_$valp"(p_usuario text, p_password text, p_sesion text)
RETURNS TABLE (status text, nrec integer, nmod integer, nusr integer, nomu varchar) LANGUAGE plpgsql AS $$
DECLARE u usuarios;
BEGIN
    SELECT * INTO u FROM usuarios WHERE usuario = p_usuario;
    IF NOT FOUND THEN
        RETURN QUERY SELECT 'USUARIO', 0, 0, 0, ''::varchar;
        RETURN;
    END IF;
    status := CASE WHEN u.password <> p_password THEN 'PASSWORD'
                   WHEN u.bloqueado THEN 'BLOQUEA'
                   WHEN u.sesion IS NOT NULL AND u.sesion <> p_sesion THEN 'OCUPADO'
                   WHEN u.cambiar THEN 'CAMBIAR'
                   ELSE 'CORRECTO' END;
    IF status = 'CORRECTO' THEN
        UPDATE usuarios SET sesion = p_sesion WHERE usuarios.nusr = u.nusr;
    END IF;
    RETURN QUERY SELECT status, u.nrec, u.nmod, u.nusr, u.nomu;
END $$;

-- unblocking with the user's key
CREATE FUNCTION "dt_a$$_$valpk"(p_usuario text, p_clave text) RETURNS TABLE (mensaje text) LANGUAGE plpgsql AS $$
BEGIN
    UPDATE usuarios SET bloqueado = false WHERE usuario = p_usuario AND clave = p_clave;
    RETURN QUERY SELECT CASE WHEN FOUND THEN 'Completado...' ELSE 'Clave de desbloqueo incorrecta' END;
END $$;

-- changing the password: the old one must be right and the new one equal to its confirmation
CREATE FUNCTION "dt_a$$_$valpk2"(p_usuario text, p_pasant text, p_pasnvo text, p_pasconf text)
RETURNS TABLE (mensaje text) LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM usuarios WHERE usuario = p_usuario AND password = p_pasant) THEN
        RETURN QUERY SELECT 'Password anterior incorrecto';
    ELSIF p_pasnvo <> p_pasconf THEN
        RETURN QUERY SELECT 'La confirmacion no coincide con el nuevo password';
    ELSE
        UPDATE usuarios SET password = p_pasnvo, cambiar = false WHERE usuario = p_usuario;
        RETURN QUERY SELECT 'Completado...';
    END IF;
END $$;

-- logout: by user number, or by session id
CREATE FUNCTION "dt_a$$_$dses"(p_valor text) RETURNS TABLE (nusr integer) LANGUAGE sql AS
    $$ UPDATE usuarios SET sesion = NULL WHERE usuarios.nusr::text = p_valor RETURNING usuarios.nusr $$;
CREATE FUNCTION "dt_i$$_$dses"(p_valor text) RETURNS TABLE (nusr integer) LANGUAGE sql AS
    $$ UPDATE usuarios SET sesion = NULL WHERE sesion = p_valor RETURNING usuarios.nusr $$;

-- seed data
INSERT INTO sistema VALUES ('Quarimex S.A. de C.V.', 'Sistema Quarimex 2013', 'TRE');
INSERT INTO recursos VALUES (1, 'demo', 'a0$'), (2, 'x$$', 'a0$');
INSERT INTO usuarios (usuario, password, clave, nomu, nrec, nmod, bloqueado, cambiar, sesion) VALUES
    ('admin',   'admin1',  'k1', 'Administrador General', 1, 1, false, false, NULL),
    ('salida',  'salida1', 'k2', 'Usuario de Salida',     2, 1, false, false, NULL),
    ('bloqueo', 'bloqueo1','llave', 'Usuario Bloqueado',  1, 1, true,  false, NULL),
    ('cambio',  'cambio1', 'k4', 'Usuario por Cambiar',   1, 1, false, true,  NULL),
    ('ocupado', 'ocupado1','k5', 'Usuario Ocupado',       1, 1, false, false, 'otra-sesion'),
    ('operador','operador1','k6', 'Operador de Captura',  1, 1, false, false, NULL),
    ('bloqueo2','bloqueo2','llave2', 'Segundo Bloqueado', 1, 1, true,  false, NULL),
    ('cambio2', 'cambio2', 'k8', 'Segundo por Cambiar',   1, 1, false, true,  NULL);
INSERT INTO cuerpos VALUES
    ('scr001', 'bgcolor="#E0E8F0"'),
    ('scr002', 'bgcolor="#F0F0E0"'),
    ('quarimex_a0$_tree', 'bgcolor="#E8F0E8"'),
    ('quarimex_a0$_treemsg', 'bgcolor="#FFF0F0"');
INSERT INTO avisos VALUES (1, '<p>Aviso: mantenimiento el sabado.</p>'), (2, '<p>Aviso: nuevo modulo de reportes.</p>');
INSERT INTO menu (nmod, orden, nivel, texto, pagina, carpeta, tipo, objeto) VALUES
    (1, 1, '1', 'Catalogos', 'cat', 'a0$', '0', ''),
    (1, 2, '2', 'Clientes', 'cli', 'a0$', '0', ''),
    (1, 3, '3', 'Alta de clientes', 'clialt', 'a0$', '0', ''),
    (1, 4, '3', 'Reporte de clientes', 'clirep', 'a0$', '1', 'REP_CLI'),
    (1, 5, '1', 'Procesos', 'pro', 'a0$', '0', ''),
    (1, 6, '2', 'Cierre', 'cie', 'a0$', '1', 'CIERRE');
INSERT INTO logprop (NLOG, CAPT, CAPA, BAKC, BORC, BORS, BORZ, LETT, LETC, LETZ, LETB, TXTE, AENT, TXTC, ACUE, WIDT,
                     TPOS, MSSU, ULNG, UMAX, UCLR, PMAX)
VALUES ('1', 'Bienvenido a Quarimex', 'Top', '#FFFFEE', 'Navy', 'solid', '2px', 'Arial', 'Navy', '12px', 'bold',
        'Entrada al Sistema', 'center', 'Escriba su usuario y password', 'left', '320',
        'Center', 'Clave de usuario:', '140', '10', '#EEFFEE', '12');
